/*
 * Exports account master rows for the current financial year to MST.json. get derives a four-digit
 * year from HOME.home.year and runs either a configured query or the built-in grouped join. It
 * maps each result row into a Root with short property names and serializes the whole list with
 * Json.NET. The shared progress control is signalled on both the success path and the error path.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace sync
{
    class EVRARO_AG_MST
    {
        public static void get()
        {
            // Takes the first two characters of the year setting and prefixes the century, so a
            // setting of "23-24" gives "2023"; the setting must have at least two characters or
            // Substring throws.
            string year2 = "20" + HOME.home.year.Substring(0, 2);
            // Strips anything that is not a digit, so a setting starting "3-" becomes "203" and
            // the WHERE clause below receives only digits.
            year2 = new string(year2.Where(char.IsDigit).ToArray());

            OdbcConnection conn = Myf.getSqlConnection();
            string sql = Myf.getQuery("MST");
            // An empty string from getQuery selects this built-in query. It groups by account
            // name, year and TRNS_NAME, so several source rows for one account collapse into one
            // output row. Every other column takes MIN or MAX over the group, so values in one
            // output row can come from different source rows.
            sql = sql == "" ? "SELECT     A.AC_NAME, Z.FROM_YEAR_INT, MIN(A.ADD_1) AS ADD_1, MIN(A.ADD_2) AS ADD_2, MIN(A.AC_CODE) AS AC_CODE, MIN(A.CO_PATH) AS CO_PATH, MIN(A.GRAC_CODE) AS GRAC_CODE, " +
            "  MIN(C.GRAC_TYPE) AS GRAC_TYPE, MIN(C.PRIMARY_CD) AS PRIMARY_CD, MIN(A.BOOK_CD) AS BOOK_CD, MIN(B.ST_NAME) AS ST_NAME, MIN(A.PHONE_O) AS PHONE_O, MIN(A.PHONE_R) " +
            "  AS PHONE_R, MIN(A.MOBILE) AS MOBILE, MIN(A.MAX_LVL) AS MAX_LVL, MIN(A.AC_ID) AS AC_ID, MAX(D.AC_NAME) AS B_NAME, MAX(C.GRAC_HEAD) AS GRAC_HEAD, MAX(A.OP_DRCR) " +
            "  AS OP_DRCR, MAX(A.MN_UND) AS MN_UND, MAX(A.NW_GST_NO) AS NW_GST_NO, MAX(A.STATE_CODE) AS STATE_CODE, MIN(A.HEAD3) AS PINCODE, MIN(A.EMAIL) AS EMAIL, MIN(A.PAN_NO) " +
            "  AS PAN_NO, A.TRNS_NAME\r\n" +
            "FROM         dbo.VW_MST_AC_MAST AS A INNER JOIN" +
            "  dbo.J_COMPANY AS Z ON A.CO_PATH = Z.CO_PATH INNER JOIN" +
            "  dbo.MST_ACG_MAST AS C ON A.GRAC_CODE = C.GRAC_CODE INNER JOIN" +
            "  dbo.MST_STATION AS B ON A.CO_PATH = B.CO_PATH AND A.ST_CODE = B.ST_CODE INNER JOIN" +
            "  dbo.MST_AC_MAST AS D ON A.CO_PATH = D.CO_PATH AND A.BR_CODE = D.AC_CODE" +
            "  WHERE FROM_YEAR_INT = " + year2 + " " +
            "GROUP BY A.AC_NAME, Z.FROM_YEAR_INT, A.TRNS_NAME " : sql;
            DataTable dt = Myf.dataFromConnStringQry(sql, conn);

            List<Root> allRow = new List<Root>();
            try
            {
                // Columns are read by name, so a query from getQuery must return all eighteen
                // columns used here or the DataRow indexer throws and the catch below logs it;
                // NULL columns become empty strings through DBNull.ToString.
                foreach (DataRow reader in dt.Rows)
                {
                    // PINCODE is the alias the default query gives HEAD3, and B_NAME is the
                    // account name matched through BR_CODE against MST_AC_MAST.
                    Root root = new Root()
                    {
                        value = Myf.rEsc(reader["AC_CODE"].ToString()),
                        partyname = Myf.rEsc(reader["AC_NAME"].ToString()),
                        CT = Myf.rEsc(reader["ST_NAME"].ToString()),
                        COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                        YR = Myf.rEsc(reader["FROM_YEAR_INT"].ToString()),
                        BCD = Myf.rEsc(reader["B_NAME"].ToString()),
                        ATP = Myf.rEsc(reader["GRAC_CODE"].ToString()),
                        AD1 = Myf.rEsc(reader["ADD_1"].ToString()),
                        AD2 = Myf.rEsc(reader["ADD_2"].ToString()),
                        ST = Myf.rEsc(reader["STATE_CODE"].ToString()),
                        PO = Myf.rEsc(reader["PHONE_O"].ToString()),
                        PR = Myf.rEsc(reader["PHONE_R"].ToString()),
                        MO = Myf.rEsc(reader["MOBILE"].ToString()),
                        PIN = Myf.rEsc(reader["PINCODE"].ToString()),
                        GST = Myf.rEsc(reader["NW_GST_NO"].ToString()),
                        PNO = Myf.rEsc(reader["PAN_NO"].ToString()),
                        EML = Myf.rEsc(reader["EMAIL"].ToString()),
                        TRN = Myf.rEsc(reader["TRNS_NAME"].ToString())
                    };
                    allRow.Add(root);
                }
                // CreateText overwrites any existing MST.json; localJsonPath is joined by plain
                // concatenation, so it must already end with a path separator.
                using (StreamWriter file = File.CreateText(@HOME.home.localJsonPath + "MST.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, allRow);
                    file.Close();
                    // Invoke runs Myf.UiDoSome on the thread that owns persentProgress, and the
                    // same call in the catch block means progress advances even when the export
                    // fails.
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller sees no failure and no
                // partly built list is written.
                Myf.writeError(e.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// Shape of each JSON array element; the property names become the JSON keys, and get fills
        /// them from the result columns.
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
            public string PIN { get; set; }
            public string GST { get; set; }
            public string PNO { get; set; }
            public string EML { get; set; }
            public string TRN { get;set; }
        }

    }
}
