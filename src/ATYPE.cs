/*
 * Exports the account-type table to ATYPE.json as ATYPE/NAME pairs. Rows are read from the SQL or
 * Access connection according to the home SQL setting, and then the UI progress advances.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using sync.HOME;

namespace sync
{
    class ATYPE
    {
        public static void get()
        {
            var accessConn = Myf.getAccessConnection();
            var sqlConn = Myf.getSqlConnection();
            string qry = Myf.getQuery("ATYPE");
            // Used only when no query is configured for ATYPE; a replacement must return ATYPE and
            // NAME columns.
            qry = (qry != "") ? qry : @"SELECT ATYPE,NAME FROM ATYPE";

            DataTable dataTable;
            if (HOME.home.SQL.Contains("SQL_")) { dataTable = Myf.dataFromConnStringQry(qry, sqlConn); }
            else { dataTable = Myf.dataFromConnStringQry(qry, accessConn); }


            List<Object> list = new List<Object>();

            try
            {
                foreach (DataRow reader in dataTable.Rows)
                {
                    Root root = new Root
                    {
                        ATYPE = Myf.rEsc(reader["ATYPE"].ToString().Trim()),
                        NAME = Myf.rEsc(reader["NAME"].ToString())
                    };

                    list.Add(root);
                }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "ATYPE." + "json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
                    file.Close();
                    // Progress advances here after the file is closed, and also in the catch, so a
                    // failed export still moves the bar one step.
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
            public string ATYPE { get; set; }
            public string NAME { get; set; }
        }
    }
}
