/*
 * Exports account groups from the accounting database to ACGROUP.json in the local JSON folder.
 * get picks a query and runs it against the SQL or Access connection. It maps each row to a Root
 * whose short property names become the JSON keys and writes the list as one JSON array.
 * Myf.UiDoSome is invoked on the progress control after both success and failure, so a caller
 * counting steps advances either way.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace sync
{

    class EMP_AG_ACGROUP
    {

        public class Root
        {
            public string value { get; set; }
            public string label { get; set; }
            public string partyname { get; set; }
            public string city { get; set; }
            public object broker { get; set; }
            public string ATYPE { get; set; }
            public string DR { get; set; }
            public string MO { get; set; }
            public string C { get; set; }
            public string R { get; set; }
        }
        public static void get()
        {
            OdbcConnection accessConnection = Myf.getAccessConnection();
            OdbcConnection sqlConnection = Myf.getSqlConnection();
            //load defaul query for master access
            string query = Myf.getAgQuery("ACGROUP");
            // A custom query must return every column read below (GCODE, NAME, MOBILE, CITY1,
            // ADATIYANAME, ATYPE, DHARA, COMMISSION, FLASH_RMK), or the first row throws inside
            // the try.
            query = query != "" ? query : "SELECT ACGROUP.COMMISSION, ACGROUP.FLASH_RMK,ACGROUP.GCODE, ACGROUP.NAME, ACGROUP.ATYPE, ACGROUP.DHARA, MASTER.NAME AS ADATIYANAME, ACGROUP.CITY1, ACGROUP.MOBILE FROM ACGROUP LEFT JOIN MASTER ON ACGROUP.ADATIYA = MASTER.CODE";

            // Runs outside the try, so a query or connection failure escapes get without a
            // UiDoSome call.
            DataTable dt = HOME.home.SQL.Contains("SQL_") ? Myf.dataFromConnStringQry(query, sqlConnection) : Myf.dataFromConnStringQry(query, accessConnection);
            var party = new System.Collections.Generic.List<object>();
            try
            {
                foreach (DataRow row in dt.Rows)
                {

                    // Only the code is trimmed; NAME fills both label and partyname unchanged
                    // apart from rEsc.
                    var root = new Root
                    {
                        value = Myf.rEsc(row["GCODE"].ToString().Trim()),
                        label = Myf.rEsc(row["NAME"].ToString()),
                        MO = Myf.rEsc(row["MOBILE"].ToString()),
                        partyname = Myf.rEsc(row["NAME"].ToString()),
                        city = Myf.rEsc(row["CITY1"].ToString()),
                        broker = Myf.rEsc(row["ADATIYANAME"].ToString()),
                        ATYPE = Myf.rEsc(row["ATYPE"].ToString()),
                        DR = Myf.rEsc(row["DHARA"].ToString()),
                        C = Myf.rEsc( row["COMMISSION"].ToString()),
                        R = Myf.rEsc( row["FLASH_RMK"].ToString()),




                    };
                    party.Add(root);

                }
                // The file is created only after all rows are mapped, so a mapping error leaves
                // any earlier ACGROUP.json in place; CreateText overwrites it on success.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "ACGROUP.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();

                    serializer.Serialize(file, party);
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
