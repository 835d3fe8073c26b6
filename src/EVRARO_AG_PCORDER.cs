/*
 * Reads agency order status rows for one year through ODBC and groups them into orders, each
 * holding a list of line details. It writes the orders as JSON to PCORDER.json in the local JSON
 * folder. get runs the query and turns each row into a BillDetail through getdetails. It starts a
 * new Root whenever the CO_PATH plus ENT_NO key differs from the previous row's key. It then
 * signals the progress control on the UI thread after success and after failure alike.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace sync
{
    class EVRARO_AG_PCORDER
    {
        /// <summary>
        /// One order line; Newtonsoft writes the short property names as the JSON keys, and
        /// getdetails fills each one from a single column.
        /// </summary>
        public class BillDetail
        {

            public string SR { get; set; }

            public string IT { get; set; }

            public string UN { get; set; }

            public string BP { get; set; }

            public string BQ { get; set; }

            public string R1 { get; set; }

            public string OP { get; set; }

            public string SQ { get; set; }

            public string SP { get; set; }

            public string OPS { get; set; }

            public string IR { get; set; }

            public string IA { get; set; }

            public string SC { get; set; }
        }

        /// <summary>
        /// One order: header fields come from the first row of its group, and every row of the
        /// group adds a line to billDetails. IDE is the grouping key, the escaped CO_PATH followed
        /// by the escaped ENT_NO.
        /// </summary>
        public class Root
        {
            public string IDE { get; set; }
            public string BUY { get; set; }
            public string YR { get; set; }
            public string COP { get; set; }
            public string ENT { get; set; }
            public string BCD { get; set; }
            public string SUP { get; set; }
            public string DL { get; set; }
            public string FRM { get; set; }
            public string ON { get; set; }
            public string DT { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

        public static void get()
        {
            // Takes the first two characters of HOME.home.year as the last two digits of the year,
            // so "NN..." gives "20NN". The year string needs at least two characters, and if the
            // result is not numeric TryParse leaves yearNumber at 0.
            string year = "20" + HOME.home.year.Substring(0, 2);
            int yearNumber;
            int.TryParse(year, out yearNumber);
            OdbcConnection conn = Myf.getSqlConnection();
            string query = Myf.getQuery("PCORDER");
            // A stored PCORDER query is used when one exists. The default filters on that year and
            // sorts by CO_PATH, ORD_DATE, ENT_NO, so the rows of one order sit next to each other.
            query = query != "" ? query : "SELECT *FROM APP_VW_T_AGENCY_ORDER_STATUS  WHERE FROM_YEAR_INT =" + yearNumber
                      + " ORDER BY CO_PATH, ORD_DATE, ENT_NO";
            System.Data.DataTable reader = Myf.dataFromConnStringQry(query, conn);
            string partynamex = "";
            var bills = new List<Root>();
            try
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {

                    string ide = Myf.rEsc(row["CO_PATH"].ToString()) + Myf.rEsc(row["ENT_NO"].ToString());
                    // Only the previous row's key is compared, so grouping depends on the rows of
                    // one order arriving together. A key that reappears after a different key
                    // starts a second Root with the same IDE.
                    if (ide != partynamex)
                    {
                        var billdetails = getdetails(row);
                        var billdetailList = new List<BillDetail>();
                        billdetailList.Add(billdetails);

                        var order = new Root
                        {
                            BUY = Myf.rEsc(row["PARTY"].ToString()),
                            YR = Myf.rEsc(row["FROM_YEAR_INT"].ToString()),
                            COP = Myf.rEsc(row["CO_PATH"].ToString()),
                            ENT = Myf.rEsc(row["ENT_NO"].ToString()),
                            BCD = Myf.rEsc(row["BROKER"].ToString()),
                            SUP = Myf.rEsc(row["SUPPLIER"].ToString()),
                            DL = Myf.rEsc(row["DELIVERY"].ToString()),
                            FRM = Myf.rEsc(row["CO_SHORT"].ToString()),
                            ON = Myf.rEsc(row["ORD_NO"].ToString()),
                            DT = Myf.dtr(row["ORD_DATE"].ToString()),
                            IDE = ide,
                            billDetails = billdetailList,

                        };
                        bills.Add(order);
                        partynamex = ide;
                    }
                    else
                    {
                        // FindIndex returns the first Root with this IDE, and the row's line is
                        // appended to that Root's list.
                        int index = bills.FindIndex(role => role.IDE == partynamex);
                        var Parent = bills[index];
                        var billdetailList = Parent.billDetails;

                        var billdetails = getdetails(row);
                        billdetailList.Add(billdetails);
                    }
                }
                // The file is recreated on every run and holds the whole list of orders, including
                // orders with a single line.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "PCORDER.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, bills);
                    file.Close();
                       // Runs Myf.UiDoSome on the UI thread through Invoke. The catch block does
                       // the same, so the progress step is reported whether or not the export
                       // succeeded.
                       HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception e)
            {
                Myf.writeError( e.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            };


        }

        /// <summary>
        /// Builds one line from a row, passing each column through Myf.rEsc. Every listed column
        /// must exist in the result set or the indexer throws, which get catches and logs.
        /// </summary>
        public static BillDetail getdetails(System.Data.DataRow reader)
        {
            var billdetails = new BillDetail()
            {
                SR = Myf.rEsc(reader["SR_NO"].ToString()),
                IT = Myf.rEsc(reader["ITEM"].ToString()),
                UN = Myf.rEsc(reader["UNIT"].ToString()),
                BP = Myf.rEsc(reader["BAL_PCS"].ToString()),
                BQ = Myf.rEsc(reader["BAL_QTY"].ToString()),
                R1 = Myf.rEsc(reader["REMARK_1"].ToString()),
                OP = Myf.rEsc(reader["OPEN_CLOSE"].ToString()),
                SQ = Myf.rEsc(reader["SL_QTY"].ToString()),
                SP = Myf.rEsc(reader["SL_PCS"].ToString()),
                OPS = Myf.rEsc(reader["ORD_PCS"].ToString()),
                IR = Myf.rEsc(reader["IT_RATE"].ToString()),
                IA = Myf.rEsc(reader["IT_AMOUNT"].ToString()),

                SC = Myf.rEsc(reader["STOCK_CP"].ToString())
            };
            return billdetails;
        }


    }
}
