/*
 * Records the sync time and the highest sales voucher number below 100000 into TIME.json. The same
 * time strings are also stored on home.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using sync.HOME;
namespace sync
{
    class EMP_AG_TIME
    {

        public static void get()
        {
            var accessConn = Myf.getAccessConnection();
            var sqlConn = Myf.getSqlConnection();
            string qry = Myf.getQuery("TIME");
            // The default takes MAX(VNO) over BILLS rows whose TYPE contains S and whose VNO is
            // under 100000; as an aggregate it yields a single row.
            qry = (qry != "") ? qry : @"SELECT MAX(VNO) as MAXVNO FROM BILLS WHERE VNO<100000 AND TYPE LIKE '%S%'";

            DataTable dataTable;
            if (HOME.home.SQL.Contains("SQL_")) { dataTable = Myf.dataFromConnStringQry(qry, sqlConn); }
            else { dataTable = Myf.dataFromConnStringQry(qry, accessConn); }


            List<Object> list = new List<Object>();

            var dt = DateTime.Now;
            // hh with tt gives a 12-hour clock with an AM/PM marker; both strings come from one
            // DateTime, so they describe the same instant.
            string timeForUpdate = dt.ToString("dd-MM-yyyy hh:mm:ss tt");
            string timeInMili = (Myf.GetUnixTimstamp(dt)).ToString();

            // These are set before the try, so home holds the new time even when writing the file
            // fails.
            home.TIME_FOR_UPDATE = timeForUpdate;
            home.TIME_FOR_UPDATE_IN_MILI = timeInMili;
            try
            {
                foreach (DataRow reader in dataTable.Rows)
                {

                    // TIME and timeForUpdate carry the same string.
                    Root root = new Root
                    {
                        TIME = timeForUpdate,
                        MXVNO = Myf.rEsc(reader["MAXVNO"].ToString()),
                        timeForUpdate = timeForUpdate,
                        timeInMili = timeInMili
                    };

                    list.Add(root);
                }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "TIME." + "json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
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
