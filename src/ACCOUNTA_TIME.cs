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
            List<Object> ss = new List<Object>();
            DateTime dateTime = DateTime.Now;
            var TIME = dateTime.ToString("dd-MM-yyyy hh:mm:ss tt");
            HOME.home.TIME_FOR_UPDATE = TIME;
            var M = Myf.GetUnixTimstamp(dateTime).ToString();
            HOME.home.TIME_FOR_UPDATE_IN_MILI = M;

            try
            {

                Root n = new Root
                {
                    TIME = TIME,
                    timeForUpdate = TIME,
                    timeInMili = M,
                };
                ss.Add(n);


                string FILE_NAME = HOME.home.localJsonPath + "TIME.json";
                using (StreamWriter file = File.CreateText(FILE_NAME))
                {
                    JsonSerializer sr = new JsonSerializer();
                    //serialize object directly into file stream

                    sr.Serialize(file, ss);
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

        public class Root
        {
            public string TIME { get; set; }
            public string timeForUpdate { get; set; }
            public string timeInMili { get; set; }
        }
    }
}
