/*
 * Builds TIME.json, which holds the highest sales bill number and the moment of this export. The
 * export time is taken once, stored on HOME.home as a formatted string and as
 * Myf.GetUnixTimstamp's value, and copied into each result row. The list is serialized to
 * localJsonPath, and one progress step is reported on success or failure.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;

namespace sync
{
    class TIME
    {
        public static void get()
        {
            var dbC = Myf.getAccessConnection();
            var dbS = Myf.getSqlConnection();
            string qry = Myf.getQuery("TIME");
            // The default query counts only bills below 100000 whose TYPE contains "S". As an
            // aggregate it yields one row, so the list normally holds one Root.
            qry = qry != "" ? qry : "SELECT MAX(VNO) as MAXVNO FROM BILLS WHERE VNO<100000 AND TYPE LIKE '%S%'";
            DataTable dataTable;
            if (HOME.home.SQL.Contains("SQL_"))
            {
                dataTable = Myf.dataFromConnStringQry(qry, dbS);
            }
            else
            {
                dataTable = Myf.dataFromConnStringQry(qry, dbC);
            }

            List<object> list = new List<object>();

            DateTime now = DateTime.Now;
            // The hh format is a 12-hour clock with an AM/PM marker, so 15:05:09 is written as
            // "03:05:09 PM".
            string TIME_FOR_UPDATE = now.ToString("dd-MM-yyyy hh:mm:ss tt");
            string milliseconds = Myf.GetUnixTimstamp(now).ToString();
            // HOME.home is updated before the try, so these values change even when the JSON write
            // later fails.
            HOME.home.TIME_FOR_UPDATE = TIME_FOR_UPDATE;
            HOME.home.TIME_FOR_UPDATE_IN_MILI = milliseconds;
            try
            {
                foreach (DataRow reader in dataTable.Rows)
                {
                    // TIME and timeForUpdate receive the same string.
                    Root root = new Root()
                    {
                        TIME = TIME_FOR_UPDATE,
                        MXVNO = Myf.rEsc(reader["MAXVNO"].ToString()),
                        timeForUpdate = TIME_FOR_UPDATE,
                        timeInMili = milliseconds
                    };
                    list.Add(root);
                }

                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "TIME.json"))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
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
            public string MXVNO { get; set; }
            public string timeForUpdate { get; set; }
            public string timeInMili { get; set; }
        }
    }
}
