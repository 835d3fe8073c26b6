/*
 * Exports the account master for one financial year to MST.json, one Root per row with no grouping
 * in the code. The fallback query joins account, company, group, station and branch tables and
 * groups by account name, year and transporter name. Each such combination yields one row, and its
 * other columns are picked by MIN or MAX. Rows are mapped straight to Root and serialized, and the
 * progress display advances once after writing or after a caught failure.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace sync
{
    class EVRARO_MST
    {
        public static void get()
        {
            string yr = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection conn = Myf.getSqlConnection();
            string qry = Myf.getQuery("MST");
            // The inner joins drop any account that has no matching company, group, station or
            // branch record, so such accounts never reach MST.json under this query. A non-empty
            // query from Myf.getQuery replaces this one and must supply every column read below.
            qry = qry != "" ? qry : "SELECT     A.AC_NAME, Z.FROM_YEAR_INT, MIN(A.ADD_1) AS ADD_1, MIN(A.ADD_2) AS ADD_2, MIN(A.AC_CODE) AS AC_CODE, MIN(A.CO_PATH) AS CO_PATH, MIN(A.GRAC_CODE) AS GRAC_CODE, \r\n                      " +
                      "MIN(C.GRAC_TYPE) AS GRAC_TYPE, MIN(C.PRIMARY_CD) AS PRIMARY_CD, MIN(A.BOOK_CD) AS BOOK_CD, MIN(B.ST_NAME) AS ST_NAME, MIN(A.PHONE_O) AS PHONE_O, MIN(A.PHONE_R) \r\n                      " +
                      "AS PHONE_R, MIN(A.MOBILE) AS MOBILE, MIN(A.MAX_LVL) AS MAX_LVL, MIN(A.AC_ID) AS AC_ID, MAX(D.AC_NAME) AS B_NAME, MAX(C.GRAC_HEAD) AS GRAC_HEAD, MAX(A.OP_DRCR) \r\n                      " +
                      "AS OP_DRCR, MAX(A.MN_UND) AS MN_UND, MAX(A.NW_GST_NO) AS NW_GST_NO, MAX(A.STATE_CODE) AS STATE_CODE, MIN(A.HEAD3) AS PINCODE, MIN(A.EMAIL) AS EMAIL, MIN(A.PAN_NO) \r\n                      " +
                      "AS PAN_NO, A.TRNS_NAME\r\n" +
                      "FROM         dbo.VW_MST_AC_MAST AS A INNER JOIN\r\n                      dbo.J_COMPANY AS Z ON A.CO_PATH = Z.CO_PATH INNER JOIN\r\n                      dbo.MST_ACG_MAST AS C ON A.GRAC_CODE = C.GRAC_CODE INNER JOIN\r\n                      dbo.MST_STATION AS B ON A.CO_PATH = B.CO_PATH AND A.ST_CODE = B.ST_CODE INNER JOIN\r\n                      dbo.MST_AC_MAST AS D ON A.CO_PATH = D.CO_PATH AND A.BR_CODE = D.AC_CODE \r\n                      WHERE FROM_YEAR_INT=" + yr + " \r\nGROUP BY A.AC_NAME, Z.FROM_YEAR_INT, A.TRNS_NAME ";
            DataTable dt = Myf.dataFromConnStringQry(qry, conn);

            List<Root> list = new List<Root>();

            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Every column value is turned into a string and passed through Myf.rEsc,
                    // including the numeric AC_CODE and FROM_YEAR_INT.
                    Root v = new Root
                    {
                        value = Myf.rEsc(row["AC_CODE"].ToString()),
                        partyname = Myf.rEsc(row["AC_NAME"].ToString()),
                        CT = Myf.rEsc(row["ST_NAME"].ToString()),
                        COP = Myf.rEsc(row["CO_PATH"].ToString()),
                        YR = Myf.rEsc(row["FROM_YEAR_INT"].ToString()),
                        BCD = Myf.rEsc(row["B_NAME"].ToString()), //BROKER VALUE_CODE
                        ATP = Myf.rEsc(row["GRAC_CODE"].ToString()), //ACC_TYPE DEC_CODE
                        AD1 = Myf.rEsc(row["ADD_1"].ToString()),
                        AD2 = Myf.rEsc(row["ADD_2"].ToString()),
                        ST = Myf.rEsc(row["STATE_CODE"].ToString()),
                        PO = Myf.rEsc(row["PHONE_O"].ToString()),
                        PR = Myf.rEsc(row["PHONE_R"].ToString()),
                        MO = Myf.rEsc(row["MOBILE"].ToString()),
                        PIN = Myf.rEsc(row["PINCODE"].ToString()),
                        GST = Myf.rEsc(row["NW_GST_NO"].ToString()),
                        PNO = Myf.rEsc(row["PAN_NO"].ToString()),
                        EML = Myf.rEsc(row["EMAIL"].ToString()),
                        TRN = Myf.rEsc(row["TRNS_NAME"].ToString())
                    };
                    // Because the query groups by name, year and transporter, one account name
                    // with two transporter values produces two Roots with the same partyname.
                    list.Add(v);

                }
                // Overwrites any existing MST.json. The serializer uses property names as JSON
                // keys, so value and partyname appear in lower case while the rest are upper-case
                // abbreviations.
                using (System.IO.StreamWriter file = System.IO.File.CreateText(HOME.home.localJsonPath + @"MST.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception ex)
            {
                // When a row fails, nothing is written, because the file is created only after the
                // loop finishes.
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }


        }

   

        /// <summary>
        /// Flat account record. BCD holds the branch account's name, taken as MAX(D.AC_NAME) joined
        /// on BR_CODE, and PIN comes from the HEAD3 column aliased as PINCODE.
        /// </summary>
        public class Root
        {
            public string value { get; set; }
            public string partyname { get; set; }
            public string CT { get; set; }
            public string COP { get; set; }
            public string YR { get; set; }
            public string BCD { get; set; }
            public string ATP { get; set; }
            public string AD1 { get; set; }
            public string AD2 { get; set; }
            public string ST { get; set; }
            public string PO { get; set; }
            public string PR { get; set; }
            public string MO { get; set; }
            public string PIN { get; set; } //pincode
            public string GST { get; set; } //GST_NUMBER
            public string PNO { get; set; } //Pan no
            public string EML { get; set; }
            public string TRN { get; set; } // TRANSPORTER
        }




    }
}
