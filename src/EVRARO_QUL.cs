/*
 * Reads item codes, names and sale rates for the companies of the current financial year and
 * writes them to QUL.json as value, label and SLR entries. It then invokes the progress control on
 * home through UiDoSome, also after a caught failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using static sync.Myf;
using Newtonsoft.Json;
using sync.HOME;

namespace sync
{
    class EVRARO_QUL
    {
        public static void get()
        {

            string finYear = "20" + home.year.Substring(0, 2);


            OdbcConnection conn = getSqlConnection();
            string Query = getQuery("QUL");
            // The inner join keeps only items whose CO_PATH matches a J_COMPANY row for the
            // derived year. An item that matches several such company rows appears once per row.
            Query = (Query != "") ? Query : $"SELECT   ITEM_CODE,ITEM_NAME,SL_RATE, J_COMPANY.CO_SHORT, J_COMPANY.FROM_YEAR_INT FROM MST_IT_MAST INNER JOIN J_COMPANY ON MST_IT_MAST.CO_PATH = J_COMPANY.CO_PATH WHERE J_COMPANY.FROM_YEAR_INT={finYear}";

            var dt = dataFromConnStringQry(Query, conn);

            List<Root> rootData = new List<Root>();

            try
            {
            foreach (System.Data.DataRow reader in dt.Rows)
            {
                Root data = new Root
                {
                    value = rEsc(reader["ITEM_CODE"].ToString()),
                    label = rEsc(reader["ITEM_NAME"].ToString()),
                    SLR = rEsc(reader["SL_RATE"].ToString())
                };
                rootData.Add(data);


            }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "QUL.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, rootData);
                    file.Close();
                    home.persentProgress.Invoke(new UpdateUi(UiDoSome));
                }
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
                home.persentProgress.Invoke(new UpdateUi(UiDoSome));
            }


        }

        public class Root
        {
            /// <summary>
            /// ITEM_CODE and ITEM_NAME are stored under the lower-case names value and label, which
            /// become the JSON keys.
            /// </summary>
            public string value { get; set; }
            public string label { get; set; }
            public string SLR { get; set; }
        }
    }
}
