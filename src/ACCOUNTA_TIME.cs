/*
 * Records the current local time as the update time, both as formatted text and through
 * GetUnixTimstamp. It stores both values on HOME.home and writes them to TIME.json as a JSON array
 * with one element. The progress control advances one step both when the write succeeds and when
 * it fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;


namespace sync
{
    class ACCOUNTA_TIME
    {
        public static void get()
        {
            List<Object> rootl = new List<Object>();
            // Now is read once, so the text and the timestamp describe the same instant.
            DateTime dateTime = DateTime.Now;
            // hh together with tt gives a 12-hour clock, so 14:05:09 appears as 02:05:09 followed
            // by the current culture's PM designator.
            var TIME = dateTime.ToString("dd-MM-yyyy hh:mm:ss tt");
            // These values are set before the try block, so they hold the new time even if writing
            // the file fails.
            HOME.home.TIME_FOR_UPDATE = TIME;
            var milliseconds = Myf.GetUnixTimstamp(dateTime).ToString();
            HOME.home.TIME_FOR_UPDATE_IN_MILI = milliseconds;

            try
            {

                Root rt = new Root
                {
                    TIME = TIME,
                    timeForUpdate = TIME,
                    timeInMili = milliseconds,
                };
                rootl.Add(rt);


                string FILE_NAME = HOME.home.localJsonPath + "TIME.json";
                using (StreamWriter file = File.CreateText(FILE_NAME))
                {
                    JsonSerializer sr = new JsonSerializer();
                    //serialize object directly into file stream

                    sr.Serialize(file, rootl);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }

        }

        /// <summary>
        /// TIME and timeForUpdate carry the same text.
        /// </summary>
        public class Root
        {
            public string TIME { get; set; }
            public string timeForUpdate { get; set; }
            public string timeInMili { get; set; }
        }
    }
}
