/*
 * Reads every row of the COMPMST table over the ODBC connection, turns each row into one flat Root
 * record of string fields, and writes the whole list as a JSON array to COMPMST.json under
 * HOME.home.localJsonPath. The progress callback on HOME.home.persentProgress runs once whether
 * the export succeeds or fails, so a caller counting ticks gets one per table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace sync
{
    class ACCOUNTA_COMPMST
    {
        public static void get()
        {
            // Any failure, whether from the query, a missing column or the file write, is logged
            // through Myf.writeError and does not reach the caller.
            try { 
            string selectq = "select CODE,NAME,FULL_NAME,ADD1,ADD2,FMCITY,ADD3,ADD4,ST_CODE,PHONE_NO,MOBILE,GSTNO,FMPINCODE,MUDDAT,CAP_CODE,F_DATE from COMPMST";
            OdbcConnection conn = ACCOUNTA.accounta_myf.getDbfConnection();
            DataTable tablefrdb = Myf.dataFromConnStringQry(selectq, conn);
            List<Root> rootl = new List<Root>();
            foreach (DataRow reader in tablefrdb.Rows)
            {
                    // This is set inside the loop, so it only becomes true when the query returns
                    // at least one row. An empty table leaves the flag as it was.
                    HOME.home.isConnOk = true;
                    // Each column is read with ToString, so a DBNull value becomes an empty string
                    // before Myf.rEsc sees it. The JSON keys are the short property names; for
                    // example, CODE is written as CNO and NAME as FIRM.
                    Root rt = new Root()
                {
                    CNO = Myf.rEsc(reader["CODE"].ToString()),
                    FIRM = Myf.rEsc(reader["NAME"].ToString()),
                    NAME = Myf.rEsc(reader["FULL_NAME"].ToString()),
                    AD1 = Myf.rEsc(reader["ADD1"].ToString()),
                    AD2 = Myf.rEsc(reader["ADD2"].ToString()),
                    CT = Myf.rEsc(reader["FMCITY"].ToString()),
                    AD3 = Myf.rEsc(reader["ADD3"].ToString()),
                    AD4 = Myf.rEsc(reader["ADD4"].ToString()),
                    ST = Myf.rEsc(reader["ST_CODE"].ToString()),
                    PH = Myf.rEsc(reader["PHONE_NO"].ToString()),
                    MO = Myf.rEsc(reader["MOBILE"].ToString()),
                    COMPANY_GSTIN = Myf.rEsc(reader["GSTNO"].ToString()),
                    CPINNO = Myf.rEsc(reader["FMPINCODE"].ToString()),
                    LSTB = Myf.rEsc(reader["MUDDAT"].ToString()),
                    CC = Myf.rEsc(reader["CAP_CODE"].ToString()),
                    SD = Myf.rEsc(reader["F_DATE"].ToString())
                };
                rootl.Add(rt);
            }

            // File.CreateText replaces any earlier COMPMST.json. With zero rows the file holds an
            // empty array.
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "COMPMST.json"))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(file, rootl);
                file.Close();
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
            }
            catch(Exception ex)
        {
                Myf.writeError(ex.ToString());
                // This is also called on failure, so the progress count still advances for this
                // table.
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// This is the shape of one JSON record. The property names become the serialized keys, so
        /// renaming one changes the output file.
        /// </summary>
        public class Root
        {
            public string CNO { get; set; }
            public string FIRM { get; set; }
            public string NAME { get; set; }
            public string AD1 { get; set; }
            public string AD2 { get; set; }
            public string CT { get; set; }
            public string AD3 { get; set; }
            public string AD4 { get; set; }
            public string ST { get; set; }
            public string PH { get; set; }
            public string MO { get; set; }
            public string COMPANY_GSTIN { get; set; }
            public string CPINNO { get; set; }
            public string LSTB { get; set; }
            public string CC { get; set; }
            public string SD { get; set; }
        }

    }
}
