/*
 * Exports the MST table one record per row. Each row becomes a Root of string fields, and the
 * whole list is written as a JSON array to MST.json under HOME.home.localJsonPath. PTCODE is
 * stored in value and label is always empty, while the remaining columns map to short keys. Errors
 * are logged through Myf.writeError, and the progress callback runs once on either path.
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
    class ACCOUNTA_MST
    {
        public static void get()
        {
            try { 
            string selectq = "select PTNM,PTCODE,CITY,AGENT,GROUP_CD,PTADD1,PTADD2,ST_CODE,PHONE1,PHONE2,EMAIL,WAPP,MOBILE1,TRANSPORT,PINCODE,PANNO,IFSCCODE,GSTNO,AADHAR,DISTANCE,UNDER,LINE_CODE from MST";
            OdbcConnection conn = ACCOUNTA.accounta_myf.getDbfConnection();
            DataTable tablefrdb = Myf.dataFromConnStringQry(selectq, conn);
            List<Root> rootl = new List<Root>();
            // No grouping or de-duplication happens here, so two rows with the same PTCODE produce
            // two separate records.
            foreach (DataRow reader in tablefrdb.Rows)
            {
                Root rt = new Root()
                {
                    PTN = Myf.rEsc(reader["PTNM"].ToString()),
                    value = Myf.rEsc(reader["PTCODE"].ToString()),
                    label = "",
                    CT = Myf.rEsc(reader["CITY"].ToString()),
                    BR = Myf.rEsc(reader["AGENT"].ToString()),
                    ATP = Myf.rEsc(reader["GROUP_CD"].ToString()),
                    AD1 = Myf.rEsc(reader["PTADD1"].ToString()),
                    AD2 = Myf.rEsc(reader["PTADD2"].ToString()),
                    ST1 = Myf.rEsc(reader["ST_CODE"].ToString()),
                    PH1 = Myf.rEsc(reader["PHONE1"].ToString()),
                    PH2 = Myf.rEsc(reader["PHONE2"].ToString()),
                    EML = Myf.rEsc(reader["EMAIL"].ToString()),
                    MO1 = Myf.rEsc(reader["WAPP"].ToString()),
                    MO2 = Myf.rEsc(reader["MOBILE1"].ToString()),
                    TRSPT = Myf.rEsc(reader["TRANSPORT"].ToString()),
                    PNO = Myf.rEsc(reader["PINCODE"].ToString()),
                    PN = Myf.rEsc(reader["PANNO"].ToString()),
                    IFSC = Myf.rEsc(reader["IFSCCODE"].ToString()),
                    GST = Myf.rEsc(reader["GSTNO"].ToString()),
                    AD = Myf.rEsc(reader["AADHAR"].ToString()),
                    DST = Myf.rEsc(reader["DISTANCE"].ToString()),
                    U = Myf.rEsc(reader["UNDER"].ToString()),
                    LN = Myf.rEsc(reader["LINE_CODE"].ToString())
                };
                rootl.Add(rt);
            }

            // File.CreateText replaces any earlier MST.json; an empty table yields an empty array.
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "MST.json"))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(file, rootl);
                file.Close();
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));

            }
            }
            catch(Exception ex)
        {
                // Any failure is logged here and not passed on, so the caller carries on with the
                // next table.
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// This is one party record in the JSON output. The property names are the keys other
        /// readers of MST.json see.
        /// </summary>
        public class Root
        {
            public string PTN { get; set; }
            public string value { get; set; }
            public string label { get; set; }
            public string CT { get; set; }
            public string BR { get; set; }
            public string ATP { get; set; }
            public string AD1 { get; set; }
            public string AD2 { get; set; }
            public string ST1 { get; set; }
            public string PH1 { get; set; }
            public string PH2 { get; set; }
            public string EML { get; set; }
            public string MO1 { get; set; }
            public string MO2 { get; set; }
            public string TRSPT { get; set; }
            public string PNO { get; set; }
            public string PN { get; set; }
            public string IFSC { get; set; }
            public string GST { get; set; }
            public string AD { get; set; }
            public string DST { get; set; }
            public string U { get; set; }
            public string LN { get; set; }
        }

    }
}
