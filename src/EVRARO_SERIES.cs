/*
 * Reads account group codes and heads over ODBC and writes them to SERIES.json as ATP and NM
 * pairs. It then invokes the progress control on home through UiDoSome, also after a caught
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using static sync.Myf;
using Newtonsoft.Json;
using sync.HOME;

namespace sync
{
    class EVRARO_SERIES
    {
        public static void get()
        {

            string finYear = "20" + home.year.Substring(0, 2);


            OdbcConnection conn = getSqlConnection();
            string Query = getQuery("SERIES");
            // The default query has no year filter and returns every row of MST_ACG_MAST.
            Query = (Query != "") ? Query : "SELECT GRAC_CODE,GRAC_HEAD FROM MST_ACG_MAST";

            var dt = dataFromConnStringQry(Query, conn);

            List<Root> rootData = new List<Root>();

            try
        {
                foreach (System.Data.DataRow reader in dt.Rows)
                {
                    Root data = new Root
                    {
                        ATP =  rEsc(reader["GRAC_CODE"].ToString()),
                        NM = rEsc(reader["GRAC_HEAD"].ToString())
                    };
                    rootData.Add(data);


                }
                using (StreamWriter file = File.CreateText(home.localJsonPath+"SERIES.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, rootData);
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


        /// <summary>
        /// One account group, with ATP holding GRAC_CODE and NM holding GRAC_HEAD after rEsc; the
        /// property names become the JSON keys.
        /// </summary>
        public class Root
        {
            public string ATP { get; set; }
            public string NM { get; set; }
        }
    }
}
