/*
 * Reads DEB_PST rows and groups consecutive rows sharing a PTCODE into one Root each, carrying the
 * code, the city of the group's first row, and one BillDetail per row from getdetails. The nested
 * list is serialized to DEB_PST.json, and the progress callback runs once whether the export
 * completes or is logged as a failure.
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
    class ACCOUNTA_DEB_PST
    {
        public static void get()
        {
            try { 
            string selectq = "select PTCODE,CITY,DRAMT,CRAMT,LINE_CODE from DEB_PST";
            OdbcConnection conn = ACCOUNTA.accounta_myf.getDbfConnection();
            DataTable tablefrdb = Myf.dataFromConnStringQry(selectq, conn);
            // Remembers the previous row's PTCODE. Only adjacent rows with equal codes merge, and
            // the query sets no order, so grouping follows the driver's row order.
            string partynamex = "";
            List<Root> rootl = new List<Root>();
            foreach (DataRow reader in tablefrdb.Rows)
            {
                string partyname = Myf.rEsc(reader["PTCODE"].ToString());
                    // For example, rows with codes X, X, Y, Y, Y give a Root for X with two
                    // details and a Root for Y with three.
                    if (partyname != partynamex)
                    {
                        var details = getdetails(reader);
                        List<BillDetail> itm = new List<BillDetail>();
                        itm.Add(details);
                        Root rt = new Root()
                        {
                            CD = partyname,
                            CT = Myf.rEsc(reader["CITY"].ToString()),
                            billDetails = itm
                        };
                        rootl.Add(rt);
                        partynamex = partyname;
                    }
                    else
                    {
                        // Looks up the first Root whose CD equals the remembered code and appends
                        // the current row's detail to it.
                        int index = rootl.FindIndex(role => role.CD == partynamex);
                        Root lastn = rootl[index];
                        var items = lastn.billDetails;
                        var details = getdetails(reader);
                        items.Add(details);
                    }
                }

                // Replaces any earlier DEB_PST.json.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "DEB_PST.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, rootl);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));                    
                }
            }
            catch(Exception ex)
        {
                // Failures are written to the error log and are not rethrown.
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }

        }

        public class BillDetail
        {
            public string DR { get; set; }
            public string CR { get; set; }
            public string LN { get; set; }
            
        }
        public class Root
        {
            public string CD { get; set; }
            public string CT { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
        /// <summary>
        /// Builds the amount and line fields of one row as strings. A DBNull column comes out as an
        /// empty string through ToString.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {

            var bD = new BillDetail
            {
                DR = Myf.rEsc(reader["DRAMT"].ToString()),
                CR = Myf.rEsc(reader["CRAMT"].ToString()),
                LN = Myf.rEsc(reader["LINE_CODE"].ToString())
            };

            return bD;
        }

        }
}
