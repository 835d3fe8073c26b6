/*
 * Copies the company master table into a local JSON file. get picks the SQL or Access ODBC
 * connection from home.SQL, runs either a configured query or a fixed column list, and maps each
 * row into a Root carrying the run's year and a constant "1" as sft. The list is written as
 * COMPMST.json under home.localJsonPath. The progress control is invoked whether the export
 * succeeds or ends in a logged error.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using sync.HOME;

namespace sync
{
    class EMP_AG_COMPMST
    {
        /// <summary>
        /// One exported row. It holds every column the default query selects, plus sft and year,
        /// which come from code rather than from the table.
        /// </summary>
        public class Root
        {
            public string sft { get; set; }
            public string year { get; set; }
            public string CNO { get; set; }
            public string FIRM { get; set; }
            public string NAME { get; set; }
            public string ADDRESS1 { get; set; }
            public string ADDRESS2 { get; set; }
            public string CITY1 { get; set; }
            public string ADDRESS3 { get; set; }
            public string ADDRESS4 { get; set; }
            public string STATE1 { get; set; }
            public string PHONE1 { get; set; }
            public string PHONE3 { get; set; }
            public string PHONE4 { get; set; }
            public string PHONE2 { get; set; }
            public string MOBILE { get; set; }
            public string FAX1 { get; set; }
            public string EMAIL { get; set; }
            public string COgrp { get; set; }
            public string SHORTNAME { get; set; }
            public string DIRECT { get; set; }
            public string PANNO { get; set; }
            public string WARD { get; set; }
            public string OTHERRMK { get; set; }
            public string COMPANY_GSTIN { get; set; }
            public string CPINNO { get; set; }
        }

        public static void get()
        {
            OdbcConnection cAcc = Myf.getAccessConnection();
            OdbcConnection cSql = Myf.getSqlConnection();
            string qry = Myf.getAgQuery("COMPMST");
            // An empty string from getAgQuery selects the built-in column list. A custom query
            // must still return every column read below. Otherwise the row lookup throws inside
            // the try, and the JSON file is not written.
            qry = qry != "" ? qry : "SELECT  OTHERRMK,CNO,FIRM,NAME,ADDRESS1,ADDRESS2,CITY1,ADDRESS3,ADDRESS4,STATE1,PHONE1,PHONE3,PHONE4,PHONE2,MOBILE, FAX1,EMAIL,COgrp,SHORTNAME,DIRECT,PANNO,WARD,COMPANY_GSTIN,CPINNO FROM COMPMST";
            // Only a home.SQL value containing "SQL_" queries the SQL connection. Any other value,
            // including one with different letter case, queries the Access connection. This query
            // runs outside the try, so its exceptions are not caught here.
            DataTable dt = home.SQL.Contains("SQL_") ? Myf.dataFromConnStringQry(qry, cSql) : Myf.dataFromConnStringQry(qry, cAcc);

            List<object> list = new List<object>();
            // The same constant is written into every record's sft field.
            string sf = "1";
            string year = home.year;
            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    // This flag is only set when at least one row comes back. With an empty table
                    // it is left unchanged, yet the file is still written, holding an empty JSON
                    // array.
                    home.isConnOk = true;
                    // Every column is read with ToString and then passed through rEsc. A database
                    // NULL therefore reaches rEsc as an empty string rather than null.
                    Root root = new Root()
                    {
                        year = year,
                        sft = sf,
                        CNO   =Myf.rEsc(row["CNO"].ToString()),
                        FIRM   =Myf.rEsc(row["FIRM"].ToString()),
                        NAME   =Myf.rEsc(row["NAME"].ToString()),
                        ADDRESS1   =Myf.rEsc(row["ADDRESS1"].ToString()),
                        ADDRESS2   =Myf.rEsc(row["ADDRESS2"].ToString()),
                        CITY1   =Myf.rEsc(row["CITY1"].ToString()),
                        ADDRESS3   =Myf.rEsc(row["ADDRESS3"].ToString()),
                        ADDRESS4   =Myf.rEsc(row["ADDRESS4"].ToString()),
                        STATE1  =Myf.rEsc(row["STATE1"].ToString()),
                        PHONE1  =Myf.rEsc(row["PHONE1"].ToString()),
                        PHONE3   =Myf.rEsc(row["PHONE3"].ToString()),
                        PHONE4   =Myf.rEsc(row["PHONE4"].ToString()),
                        PHONE2   =Myf.rEsc(row["PHONE2"].ToString()),
                        MOBILE   =Myf.rEsc(row["MOBILE"].ToString()),
                        FAX1   =Myf.rEsc(row["FAX1"].ToString()),
                        EMAIL   =Myf.rEsc(row["EMAIL"].ToString()),
                        COgrp   =Myf.rEsc(row["COgrp"].ToString()),
                        SHORTNAME  =Myf.rEsc(row["SHORTNAME"].ToString()),
                        DIRECT   =Myf.rEsc(row["DIRECT"].ToString()),
                        PANNO  =Myf.rEsc(row["PANNO"].ToString()),
                        WARD   =Myf.rEsc(row["WARD"].ToString()),
                        OTHERRMK   =Myf.rEsc(row["OTHERRMK"].ToString()),
                        COMPANY_GSTIN   =Myf.rEsc(row["COMPANY_GSTIN"].ToString()),
                        CPINNO = Myf.rEsc(row["CPINNO"].ToString()),
                    };
                    list.Add(root);
                }
                // CreateText replaces any existing COMPMST.json. Because this runs after the loop,
                // a failure while mapping rows leaves the previous file in place.
                using (StreamWriter file = File.CreateText(home.localJsonPath + "COMPMST.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
                    file.Close();
                    // The progress step runs once per successful export, matching the one in the
                    // catch block.
                    home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));

                }
            }
            catch (Exception ex)
            {
                // The error is logged and progress still advances, so the caller's progress count
                // stays in step even though this table failed.
                Myf.writeError(ex.ToString());
                home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }
    }
}
