/*
 * Collects the distinct CITY1 values from MASTER, or the rows of a configured query, and writes
 * them to CITY.json as a JSON array of objects with a CT property. It then invokes
 * h.persentProgress, either on success or after logging a failure.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Data.Odbc;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using h = sync.HOME.home;

namespace sync
{

    class EMP_AG_CITY
    {

        public class Root
        {
            public string CT { get; set; }
        }

        public static void get()
        {
            OdbcConnection accessConnection = Myf.getAccessConnection();
            OdbcConnection sqlConnection = Myf.getSqlConnection();
            string qry = Myf.getAgQuery("CITY");
            qry = qry != "" ? qry : "SELECT DISTINCT CITY1 FROM MASTER";
            DataTable dt;
            if (h.SQL.Contains("SQL_"))
            {
                dt = Myf.dataFromConnStringQry(qry, sqlConnection);
            }
            else
            { 
                dt = Myf.dataFromConnStringQry(qry, accessConnection);
            }
            // A List<object> works here because Json.NET serializes each element by its runtime
            // type.
            var list = new List<object>();

            try
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    // Values are trimmed after the database has removed duplicates, so " X" and
                    // "X" both become CT "X" and the array can hold repeats. A null CITY1 becomes
                    // an empty CT.
                    Root rootObj = new Root
                    {
                        CT = Myf.rEsc(dt.Rows[j]["CITY1"].ToString().Trim()),
                    };
                    list.Add(rootObj);
                }
                using (StreamWriter sw = File.CreateText(h.localJsonPath + "CITY.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(sw, list);
                    sw.Close();
                    h.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception exception)
            {
                Myf.writeError(exception.ToString());
                h.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }

        }
    }
}
