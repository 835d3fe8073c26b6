/*
 * Builds COMPMST.json from company rows. A configured or built-in query is run, and each row is
 * copied into a flat Root record of escaped strings. The flag values sft and year are added to
 * every record, and the whole list is serialized into HOME.home.localJsonPath. The method reads
 * shared state from HOME.home (SQL, year, localJsonPath) and sets isConnOk. It reports one
 * progress step through persentProgress.Invoke whether the write succeeds or fails.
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
    class COMPMST
    {
        public static void get()
        {
            var dbC = Myf.getAccessConnection();
            var dbS = Myf.getSqlConnection();
            // Myf.getQuery supplies a configured query for the COMPMST key; the built-in SELECT is
            // used only when it returns an empty string. A replacement query must still return
            // every column read below, because each one is looked up by name and a missing column
            // throws inside the try.
            string qry = Myf.getQuery("COMPMST");
            qry = qry != "" ? qry : "SELECT CNO,FIRM,NAME,ADDRESS1,ADDRESS2,CITY1,ADDRESS3,ADDRESS4,STATE1,PHONE1,PHONE3,PHONE4,PHONE2,MOBILE, " +
                        "FAX1,EMAIL,COgrp,SHORTNAME,DIRECT,PANNO,WARD,OTHERRMK,COMPANY_GSTIN,CPINNO FROM COMPMST";

            DataTable dataTable;
            // The SQL connection is used when HOME.home.SQL contains "SQL_", and any other value
            // reads through the Access connection. The query runs before the try block, so a
            // failure here reaches the caller without writeError and without a progress step.
            if (HOME.home.SQL.Contains("SQL_"))
            {
                dataTable = Myf.dataFromConnStringQry(qry, dbS);
            }
            else
            {
                dataTable = Myf.dataFromConnStringQry(qry, dbC);
            }

            List<object> list = new List<object>();

            // Every record carries sft "1" and the shared HOME.home.year; DET and FINISHSTOCK
            // append the same pair to their record keys.
            String sft = "1";
            String year = HOME.home.year;

            try
            {
                foreach (DataRow reader in dataTable.Rows)
                {
                    // Set only when at least one row comes back; an empty result leaves isConnOk
                    // as it was.
                    HOME.home.isConnOk = true;
                    // Each value goes through ToString first, so a database null becomes an empty
                    // string before Myf.rEsc sees it. The property names repeat the column names
                    // and become the JSON keys.
                    Root root = new Root()
                    {
                        year = year,
                        sft = sft,
                        CNO = Myf.rEsc(reader["CNO"].ToString()),
                        FIRM = Myf.rEsc(reader["FIRM"].ToString()),
                        NAME = Myf.rEsc(reader["NAME"].ToString()),
                        ADDRESS1 = Myf.rEsc(reader["ADDRESS1"].ToString()),
                        ADDRESS2 = Myf.rEsc(reader["ADDRESS2"].ToString()),
                        CITY1 = Myf.rEsc(reader["CITY1"].ToString()),
                        ADDRESS3 = Myf.rEsc(reader["ADDRESS3"].ToString()),
                        ADDRESS4 = Myf.rEsc(reader["ADDRESS4"].ToString()),
                        STATE1 = Myf.rEsc(reader["STATE1"].ToString()),
                        PHONE1 = Myf.rEsc(reader["PHONE1"].ToString()),
                        PHONE3 = Myf.rEsc(reader["PHONE3"].ToString()),
                        PHONE4 = Myf.rEsc(reader["PHONE4"].ToString()),
                        PHONE2 = Myf.rEsc(reader["PHONE2"].ToString()),
                        MOBILE = Myf.rEsc(reader["MOBILE"].ToString()),
                        FAX1 = Myf.rEsc(reader["FAX1"].ToString()),
                        EMAIL = Myf.rEsc(reader["EMAIL"].ToString()),
                        COgrp = Myf.rEsc(reader["COgrp"].ToString()),
                        SHORTNAME = Myf.rEsc(reader["SHORTNAME"].ToString()),
                        DIRECT = Myf.rEsc(reader["DIRECT"].ToString()),
                        PANNO = Myf.rEsc(reader["PANNO"].ToString()),
                        WARD = Myf.rEsc(reader["WARD"].ToString()),
                        OTHERRMK = Myf.rEsc(reader["OTHERRMK"].ToString()),
                        COMPANY_GSTIN = Myf.rEsc(reader["COMPANY_GSTIN"].ToString()),
                        CPINNO = Myf.rEsc(reader["CPINNO"].ToString()),
                    };
                    list.Add(root);
                }

                // File.CreateText replaces any earlier COMPMST.json, and an empty row set is
                // written as an empty JSON array.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "COMPMST.json"))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
                    file.Close();
                    // The same UI call sits in the catch, so one progress step is reported once
                    // the try block is entered, whatever happens inside it.
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// One company row as stored in COMPMST.json; all values, numbers included, are kept as
        /// strings.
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
    }
}
