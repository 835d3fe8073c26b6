/*
 * Exports the ATYPE table's code and name pairs to ATYPE.json in the local JSON folder. It uses a
 * stored query when Myf.getAgQuery returns one and the plain table query otherwise. It follows the
 * same pattern as the other exporters: the connection is chosen by the SQL_ marker, rows are
 * mapped to Root, the list is serialized, and UiDoSome is invoked after success or failure.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace sync
{

    class EMP_AG_ATYPE
    {

        public class Root
        {
            public string ATYPE { get; set; }
            public string NAME { get; set; }
        }
        public static void get()
        {
            OdbcConnection accessConnection = Myf.getAccessConnection();
            OdbcConnection sqlConnection = Myf.getSqlConnection();
            //load defaul query for master access
            string query = Myf.getAgQuery("ATYPE");
            query = query != "" ? query : "SELECT ATYPE,NAME FROM ATYPE";

            // Only this query runs outside the try; a failure here skips UiDoSome.
            DataTable dt = HOME.home.SQL.Contains("SQL_") ? Myf.dataFromConnStringQry(query, sqlConnection) : Myf.dataFromConnStringQry(query, accessConnection);
            var atype = new System.Collections.Generic.List<object>();
            try
            {
                foreach (DataRow row in dt.Rows)
                {

                    // Only the code is trimmed; NAME keeps any surrounding spaces.
                    var root = new Root
                    {
                        ATYPE = Myf.rEsc(row["ATYPE"].ToString().Trim()),
                        NAME = Myf.rEsc(row["NAME"].ToString()),



                    };
                    atype.Add(root);

                }
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "ATYPE.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();

                    serializer.Serialize(file, atype);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(
                    Myf.UiDoSome)
                        );
                }

            }
            catch (Exception ex)
            {

                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(
                 Myf.UiDoSome)
                    );

            }


        }

    }
}
