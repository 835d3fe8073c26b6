/*
 * Exports the QUL item table. Each row becomes one Root, with ITCODE in value and ITNM in label
 * and the other columns under short string keys, and the list is written as a JSON array to
 * QUL.json. Failures are logged with Myf.writeError, and the progress callback runs on both paths.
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
    class ACCOUNTA_QUL
    {
        public static void get()
        {
            try { 
            // The columns A, B and C are read as they are and serialized under the same names.
            string selectq = "select  ITCODE,ITNM,COMPANY,GODOWN2,TRANSIT2,TQTY,A,B,C,FIX_SL,UNIT,FIX_PR,GRCODE,HSNCODE from QUL";
            OdbcConnection conn = ACCOUNTA.accounta_myf.getDbfConnection();
            DataTable tablefrdb = Myf.dataFromConnStringQry(selectq, conn);
            List<Root> rootl = new List<Root>();
            foreach (DataRow reader in tablefrdb.Rows)
            {
                // Builds one record per row with no grouping, so duplicate ITCODE rows stay as
                // separate records. A DBNull column becomes an empty string through ToString.
                Root rt = new Root()
                {
                    value = Myf.rEsc(reader["ITCODE"].ToString()),
                    label = Myf.rEsc(reader["ITNM"].ToString()),
                    CNN = Myf.rEsc(reader["COMPANY"].ToString()),
                    GD2 = Myf.rEsc(reader["GODOWN2"].ToString()),
                    TR2 = Myf.rEsc(reader["TRANSIT2"].ToString()),
                    TQT = Myf.rEsc(reader["TQTY"].ToString()),
                    A = Myf.rEsc(reader["A"].ToString()),
                    B = Myf.rEsc(reader["B"].ToString()),
                    C = Myf.rEsc(reader["C"].ToString()),
                    SL = Myf.rEsc(reader["FIX_SL"].ToString()),
                    UT = Myf.rEsc(reader["UNIT"].ToString()),
                    PR = Myf.rEsc(reader["FIX_PR"].ToString()),
                    GC = Myf.rEsc(reader["GRCODE"].ToString()),
                    HSN = Myf.rEsc(reader["HSNCODE"].ToString())
                };
                rootl.Add(rt);
            }

            // Replaces any earlier QUL.json; an empty table writes an empty array.
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "QUL.json"))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(file, rootl);
                file.Close();
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));

            }
            }
            catch(Exception ex)
        {
                // The exception is logged and not rethrown, so a failed table still produces its
                // progress tick.
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// This is one item record. value and label come from the item code and name, and the
        /// remaining keys are short forms of the column names.
        /// </summary>
        public class Root
        {
            public string value { get; set; }
            public string label { get; set; }
            public string CNN { get; set; }
            public string GD2 { get; set; }
            public string TR2 { get; set; }
            public string TQT { get; set; }
            public string A { get; set; }
            public string B { get; set; }
            public string C { get; set; }
            public string SL { get; set; }
            public string UT { get; set; }
            public string PR { get; set; }
            public string GC { get; set; }
            public string HSN { get; set; }
        }

    }
}
