/*
 * Reads the HASTE table rows from either the SQL Server or the Access connection, runs every
 * column value through Myf.rEsc, and writes the list as HASTE.json in the local JSON folder. The
 * progress control is signalled on both success and failure, so whatever waits on it still
 * advances.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

using System.IO;
using System.Windows.Forms;
using System.Data.Odbc;

namespace sync
{
    class HASTE
    {
        public static void get()
        {

            OdbcConnection connAccess = Myf.getAccessConnection();
            OdbcConnection connSql = Myf.getSqlConnection();
            string qry = Myf.getQuery("HASTE");
            // An empty configured query falls back to the fixed select; a custom one must still
            // return columns named HASTE, PLACE, TRANSPORT and ADATIYA, since the loop reads them
            // by name.
            qry = qry != "" ? qry : "SELECT HASTE,PLACE,TRANSPORT,ADATIYA FROM HASTE";
            
            DataTable dt;
            // A SQL setting containing "SQL_" picks the SQL Server connection; anything else reads
            // from Access.
            if (HOME.home.SQL.Contains("SQL_"))
            {
               dt = Myf.dataFromConnStringQry(qry, connSql);
            }
            else
            {
                dt = Myf.dataFromConnStringQry(qry, connAccess);
            }



            List<object> rows = new List<object>();
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    Root root = new Root
                    {
                        HS = Myf.rEsc(dr["HASTE"].ToString()),
                        ST = Myf.rEsc(dr["PLACE"].ToString()),
                        TR = Myf.rEsc(dr["TRANSPORT"].ToString()),
                        AD = Myf.rEsc(dr["ADATIYA"].ToString())


                    };
                    rows.Add(root);
                }


                using (var fs = File.CreateText(HOME.home.localJsonPath + "HASTE.json"))
                {
                    var js = new Newtonsoft.Json.JsonSerializer();

                    js.Serialize(fs, rows);
                    fs.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));                    

                }

            }
            catch (Exception es)
            {
                Myf.writeError(es.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));

            }
        }

        /// <summary>
        /// Serialized with no renaming, so the JSON keys are HS, ST, TR and AD rather than the
        /// column names.
        /// </summary>
        public class Root
        {
            public string HS { get; set; }
            public string ST { get; set; }
            public string TR { get; set; }
            public string AD { get; set; }
        }


    }
}
