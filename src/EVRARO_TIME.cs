/*
 * Records the current local time as the sync time. It stores a formatted string and the
 * GetUnixTimstamp value on home, writes both to TIME.json and then invokes the progress control
 * through UiDoSome.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using static sync.Myf;
using Newtonsoft.Json;
using sync.HOME;
using System.Windows.Forms;
using Firebase.Storage;
using System.Net.Http;

namespace sync
{
    class EVRARO_TIME
    {
        public static void get()
        {
            List<object> timeList = new List<object>();

            DateTime date = DateTime.Now;

            // Uses a twelve-hour clock with an AM/PM designator, so 14:07:09 becomes 02:07:09 PM.
            string ts = date.ToString("dd-MM-yyyy hh:mm:ss tt");
            // Both home fields are set before the try block, so they change even when writing
            // TIME.json fails.
            home.TIME_FOR_UPDATE = ts;

            string ms = GetUnixTimstamp(date).ToString();
            home.TIME_FOR_UPDATE_IN_MILI = ms;

            try
            {


                Root time = new Root
                {
                   TIME = ts,
                   timeForUpdate = ts,
                   timeInMili = ms
                };

                // The single Root goes into a list, so the file holds a one-element JSON array.
                // TIME and timeForUpdate carry the same string.
                timeList.Add(time);

                using (StreamWriter file = File.CreateText(home.localJsonPath + "TIME.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, timeList);
                    file.Close();
                    home.persentProgress.Invoke(new UpdateUi(UiDoSome));
                }

            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
                home.persentProgress.Invoke(new UpdateUi(UiDoSome));
            }

        }


        public class Root 
        {
            public string TIME { get; set; }
            public string timeForUpdate { get; set; }
            public string timeInMili { get; set; }
        }
    }
}
