/*
 * Writes MASTER.CITY1 values to CITY.json as a flat list of objects, each with a single CT
 * property. It uses the stored or default query on the connection chosen by home.SQL, and it
 * invokes the progress update after writing or after logging an error.
 */
using sync.HOME;
using System;
using System.Collections.Generic;
using System.Data;
using static sync.Myf;

namespace sync
{
    class CITY
    {
        public static void get()
        {

            System.Data.Odbc.OdbcConnection accessConnection = getAccessConnection();
            System.Data.Odbc.OdbcConnection sqlConnection = getSqlConnection();

            string qury = getQuery("CITY");
            // DISTINCT is applied before the Trim below, so values that differ only in surrounding
            // spaces still produce separate entries with the same CT.
            qury = qury != "" ? qury : "SELECT DISTINCT CITY1 FROM MASTER";
            DataTable results;
            if (home.SQL.Contains("SQL_"))
            {
                results = dataFromConnStringQry(qury, sqlConnection);
            }
            else
            {
                results = dataFromConnStringQry(qury, accessConnection);
            }

            // There is no grouping here: each returned row adds one Root, in query order.
            List<Object> main = new List<Object>();
            try
            {
                foreach (DataRow reader in results.Rows)
                {
                    Root rt = new Root
                    {
                        CT = rEsc(reader["CITY1"].ToString().Trim())
                    };
                    main.Add(rt);

                }
                using (System.IO.StreamWriter file = System.IO.File.CreateText(home.localJsonPath + "CITY.json"))
                {
                    Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                    serializer.Serialize(file, main);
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
            public string CT { get; set; }
        }
    }
}
