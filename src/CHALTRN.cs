/*
 * Exports CHALTRN rows to CHALTRN.json, grouped by card number, with each card holding its rows'
 * TAKASRNO, DMTS, RMTS and TAKA_WT values. get runs the stored or default query on the connection
 * chosen by home.SQL. It starts a new Root whenever CARDNO differs from the previous row and
 * appends every row through getdetails. It then writes the file and invokes the progress update,
 * which the catch path also does after logging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using sync.HOME;
using Newtonsoft.Json;
using System.Data.SqlClient;
using static sync.Myf;

namespace sync
{
    class CHALTRN
    {
        public static void get()
        {
            OdbcConnection accessConnection = getAccessConnection();
            OdbcConnection sqlConnection = getSqlConnection();
            string qury = getQuery("CHALTRN");
            // Sorting by CARDNO gives the adjacent runs per card that the grouping needs, and
            // sorting by TAKASRNO keeps each card's rows in serial order.
            qury = qury != "" ? qury : "SELECT  CARDNO,TAKASRNO,DMTS,RMTS,TAKA_WT FROM CHALTRN ORDER BY CARDNO, TAKASRNO";
            DataTable results;
            if (home.SQL.Contains("SQL_"))
            {
                results = dataFromConnStringQry(qury, sqlConnection);
            }
            else
            {
                results = dataFromConnStringQry(qury, accessConnection);
            }

            // This starts as null rather than empty, so a first row whose CARDNO is empty still
            // opens a group instead of reaching FindIndex.
            String lastCardNo = null;
            List<Root> main = new List<Root>();
            try
            {
                foreach (DataRow reader in results.Rows)
                {
                    string cardNo = rEsc(reader["CARDNO"].ToString());

                    if (cardNo != lastCardNo && cardNo != null)
                    {
                        BillDetail billDetail = getdetails(reader);
                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(billDetail);
                        Root root = new Root
                        {
                            CRD = rEsc(reader["CARDNO"].ToString()),
                            billDetails = billDetails
                        };
                        main.Add(root);
                        lastCardNo = cardNo;
                        continue;
                    }
                    // The row continues the current card's run. FindIndex returns the first Root
                    // with this CRD, which is the current one while each card forms a single run.
                    int index = main.FindIndex(role => role.CRD == lastCardNo);

                    Root rt = main[index];
                    List<BillDetail> b = rt.billDetails;
                    BillDetail billDetail2 = getdetails(reader);
                   
                    b.Add(billDetail2);
                }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "CHALTRN.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, main);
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

        /// <summary>
        /// Only the per-row columns are kept here; CARDNO lives once on the enclosing Root.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {

            return new BillDetail
            {
              SR = rEsc(reader["TAKASRNO"].ToString()),
              DMT = rEsc(reader["DMTS"].ToString()),
              RMT = rEsc(reader["RMTS"].ToString()),
              TWT = rEsc(reader["TAKA_WT"].ToString())
            };
        }
        
        public class BillDetail
        {
            public  string SR { get; set; }
            public string DMT { get; set; } 
            public string RMT { get; set; } 
            public string TWT { get; set; }
        }

        public class Root
        {
            public string CRD { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
