/*
 * Reads the company master rows for the current financial year over ODBC and writes them to
 * COMPMST.json in the local JSON folder, one object per company. get uses the query from
 * getQuery("COMPMST") when it is non-empty and otherwise selects every column of J_COMPANY for the
 * year taken from home.year. Each row's columns are mapped through rEsc onto short-named Root
 * properties. The progress control on home is then invoked through UiDoSome, both after the write
 * and after a caught failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using static sync.Myf;
using Newtonsoft.Json;
using sync.HOME;
using System.Windows.Forms;
using Firebase.Storage;
using System.Net.Http;

namespace sync
{
    class EVRARO_COMPMST
    {
        public static void get()
        {

            string finYear = "20" + home.year.Substring(0, 2);
            

            OdbcConnection conn = getSqlConnection();
            string Query = getQuery("COMPMST");
            // A replacement query must still supply every column read below, or the DataRow
            // indexer throws and no file is written.
            Query = (Query != "") ? Query : $"SELECT * FROM J_COMPANY WHERE FROM_YEAR_INT= {finYear}";
            
            var dt = dataFromConnStringQry(Query, conn);


            List<Root> compmstNewList = new List<Root>();

            try
            {
                foreach (System.Data.DataRow reader in dt.Rows)
                {
                    // Because this is set inside the loop, home.isConnOk becomes true only when
                    // the query returned at least one row. With no rows it keeps its earlier
                    // value.
                    home.isConnOk = true;

                    Root compmstNew = new Root
                    {
                        COD =  rEsc(reader["CO_CODE"].ToString()),
                        COP =  rEsc(reader["CO_PATH"].ToString()),
                        YR =  rEsc(reader["FROM_YEAR"].ToString()),
                        FRM =  rEsc(reader["CO_SHORT"].ToString()),
                        NAME =  rEsc(reader["CO_NAME"].ToString()),
                        DSG =  rEsc(reader["CO_DESIGNATION"].ToString()),
                        WRK =  rEsc(reader["CO_WORK"].ToString()),
                        AD1 =  rEsc(reader["CO_ADD_1"].ToString()),
                        AD2 =  rEsc(reader["CO_ADD_2"].ToString()),
                        CT =  rEsc(reader["CO_CITY"].ToString()),
                        P1 =  rEsc(reader["CO_PHONE_1"].ToString()),
                        P2 =  rEsc(reader["CO_PHONE_2"].ToString()),
                        P3 =  rEsc(reader["CO_PHONE_3"].ToString()),
                        M1 =  rEsc(reader["CO_MOBILE_1"].ToString()),
                        EML =  rEsc(reader["CO_EMAIL"].ToString()),
                        SITE =  rEsc(reader["CO_WEBSITE"].ToString()),
                        PNO =  rEsc(reader["CO_PAN_NO"].ToString()),
                        PNC =  rEsc(reader["CO_PINCODE"].ToString()),
                        GST =  rEsc(reader["CO_NW_GST_NO"].ToString()),
                        ADR =  rEsc(reader["CO_ADHAR_NO"].ToString()),
                        CBD =  rEsc(reader["CO_BANK_DETAIL"].ToString()),
                    };
                    compmstNewList.Add(compmstNew);


                }
                // CreateText overwrites COMPMST.json, and an empty result still produces a file
                // holding an empty JSON array.
                using (StreamWriter file = File.CreateText(home.localJsonPath + "COMPMST.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, compmstNewList);
                    file.Close();
                    home.persentProgress.Invoke(new UpdateUi(UiDoSome));
                }

            }
            catch (Exception ex)
            {
                // An exception in the row loop comes before CreateText, so the earlier
                // COMPMST.json stays in place. The progress signal is still sent.
                writeError(ex.ToString());
                home.persentProgress.Invoke(new UpdateUi(UiDoSome));
            }

        }

        /// <summary>
        /// One company as written to JSON, keyed by these short names; for example, CO_NW_GST_NO
        /// feeds GST and CO_BANK_DETAIL feeds CBD.
        /// </summary>
        public class Root 
        {
            public string COD { get; set; }
            public string COP { get; set; }
            public string YR { get; set; }
            public string FRM { get; set; }
            public string NAME { get; set; }
            public string DSG { get; set; }
            public string WRK { get; set; }
            public string AD1 { get; set; }
            public string AD2 { get; set; }
            public string CT { get; set; }
            public string P1 { get; set; }
            public string P2 { get; set; }
            public string P3 { get; set; }
            public string M1 { get; set; }
            public string EML { get; set; }
            public string SITE { get; set; }
            public string PNO { get; set; }
            public string PNC { get; set; }
            public string GST { get; set; }
            public string ADR { get; set; }
            public string CBD { get; set; }
        }
    }
}
