/*
 * Exports the account-group table to ACGROUP.json as one value/label/MO object per row. Rows come
 * from the SQL or the Access connection, depending on the home SQL setting, and the UI progress
 * advances once at the end.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using sync.HOME;
namespace sync
{
    class ACGROUP
    {
        public static void get()
        {
            var accessConn = Myf.getAccessConnection();
            var sqlConn = Myf.getSqlConnection();
            string qry = Myf.getQuery("ACGROUP");
            // A non-empty configured query replaces the default; a custom query must still return
            // gcode, NAME and MOBILE columns, or the row loop throws and lands in the catch.
            qry = (qry != "") ? qry : @"SELECT NAME,gcode,MOBILE FROM ACGROUP";

            DataTable dataTable;
            // SQL mode is chosen when the home setting contains SQL_; the query runs before the
            // try block, so its exceptions are not caught here.
            if (HOME.home.SQL.Contains("SQL_")) { dataTable = Myf.dataFromConnStringQry(qry, sqlConn); }
            else { dataTable = Myf.dataFromConnStringQry(qry, accessConn); }


            List<Object> list = new List<Object>();

            try
            {
                foreach (DataRow reader in dataTable.Rows)
                {
                    Root root = new Root
                    {
                        value = Myf.rEsc(reader["gcode"].ToString().Trim()),
                        label = Myf.rEsc(reader["NAME"].ToString()),
                        MO = Myf.rEsc(reader["MOBILE"].ToString())
                    };

                    list.Add(root);
                }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "ACGROUP." + "json"))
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
            public string value { get; set; }
            public string label { get; set; }
            public string MO { get; set; }
        }
    }
}
