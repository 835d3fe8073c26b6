/*
 * Builds BILLREC.json from QBILLREC rows, grouping consecutive rows with the same customer,
 * receipt type and receipt number into a Root that holds a list of BillDetail. get walks the
 * sorted rows and opens a new Root when the combined key changes; otherwise it appends to the last
 * Root. getdetails converts each row, flipping signs for credit and debit notes and deriving
 * taxable, GST and net amounts. The query runs on the Access connection in either SQL mode.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using static System.Math;
using System.Linq;
using sync.HOME;
namespace sync
{
    class BILLREC
    {


        public static void get()
        {
            var accessConn = Myf.getAccessConnection();
            var sqlConn = Myf.getSqlConnection();
            string qry = Myf.getQuery("BILLREC");
            // The default sorts by the concatenated CNO, RECTYPE and RECVNO so that the rows of
            // one receipt are adjacent. The grouping below relies on that order, and a custom
            // query without it would split one receipt into several Roots.
            qry = (qry != "") ? qry : "select grossamt,TYPE,AMT,RRNO,ACTUALAMT,VATAMT,ADD_VATAMT,TDSAMT,BILLAMT,finalamt,DOC_TYPE,RECTYPE,RECVNO,CNO,VNO,BILL,DATE,LESSADD1RATE,LESSADD1AMT,claims,DISCOUNT,billdis,OTH_LESS,ADD_AMT,add_oth2,PENDAMT from QBILLREC "
               + "ORDER BY CNO & RECTYPE & RECVNO, DATE, VNO";

            DataTable getBills = Myf.dataFromConnStringQry(qry, accessConn);
            string lastIde = "";
            List<object> list = new List<object>();

            // sft is fixed at 1 and year comes from the home setting, so every key in one run ends
            // with the same suffix.
            string sft = "1";
            string year = HOME.home.year;
            try
            {
                foreach (DataRow reader in getBills.Rows)
                {
                    //Create unuque id by combining CNO RTYPE RVNO
                    string ide = reader["CNO"].ToString() + reader["RECTYPE"].ToString() + reader["RECVNO"].ToString() + sft + year;

                    // Example: CNO 5, RECTYPE B1, RECVNO 12 and year Y give the key 5B1121Y. The
                    // first such row opens a Root, and later rows with that key fall to the else
                    // branch.
                    if (ide != lastIde)
                    {
                        var bd = getdetails(reader); //Bills Object, see bottom for details
                        var billDetails = new List<BillDetail>
                        {
                            bd
                        };
                        Root root = new Root
                        {
                            CNO = Myf.rEsc(reader["CNO"].ToString()),
                            TYPE = Myf.rEsc(reader["RECTYPE"].ToString()),
                            VNO = Myf.rEsc(reader["RECVNO"].ToString()),
                            IDE = ide,
                            billDetails = billDetails
                        };

                        list.Add(root);
                        lastIde = ide;
                    }
                    else
                    {
                        // The cast holds because only Root objects are ever added to list.
                        Root root = (Root)list.Last();
                        var billDetails = root.billDetails;
                        var bd = getdetails(reader); //Bills Object, see bottom for details
                        billDetails.Add(bd);
                    }

                }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "BILLREC." + "json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }
        /// <summary>
        /// Get Bill Detail
        /// </summary>

        public static BillDetail getdetails(DataRow reader)
        {
            string tn = Myf.rEsc(reader["RECTYPE"].ToString().ToUpper());
            string ga = Myf.rEsc(reader["grossamt"].ToString()); //gross Amt
            double aa = Abs(Myf.doubleC(reader["AMT"].ToString()));
            string aq = Myf.rEsc(reader["RRNO"].ToString());
            double aaa = Abs(Myf.doubleC(reader["ACTUALAMT"].ToString()));
            string ty = reader["TYPE"].ToString().ToUpper();
            double vt = Myf.doubleC(Myf.rEsc(reader["VATAMT"].ToString()));
            double avt = Myf.doubleC(Myf.rEsc(reader["ADD_VATAMT"].ToString()));
            double ta = Myf.doubleC(Myf.rEsc(reader["TDSAMT"].ToString()));
            double rga = Myf.doubleC(reader["claims"].ToString());
            double ba = Myf.doubleC(reader["BILLAMT"].ToString()); // Bill Amount
            double fa = Myf.doubleC(reader["finalamt"].ToString()); //Final Amt
            string ds = reader["DOC_TYPE"].ToString(); // ds called doc_type
            // Final amount net of TDS, taken before any sign change: finalamt 1000 and TDSAMT 10
            // give 990, or -990 for a note.
            double fa2 = fa - ta;
            // Any DOC_TYPE containing CN or DN, in any case, counts as a note and its amounts are
            // negated. ga is forced negative through Abs, while the others simply flip sign, so an
            // already negative bill amount becomes positive.
            if (ds.ToUpper().IndexOf("CN") > -1 || ds.ToUpper().IndexOf("DN") > -1)
            {
                ba = -1 * ba;

                rga = -1 * rga;

                fa = -1 * fa;

                ga = (-1 * Abs(Myf.doubleC(ga))).ToString();

                aa = -1 * aa;

                fa2 = -1 * fa2;

            }
            // For TYPE XX with receipt type B2 or C2, and in the identical branch below for B1 or
            // C1, the gross amount is reported as 0, even for notes.
            if (ty == "XX" && (tn == "B2" || tn == "C2"))
            {
                ga = "0";
                aa = (-1 * Abs(Myf.doubleC(Myf.rEsc(reader["AMT"].ToString()))));
                aq = Myf.rEsc(reader["RRNO"].ToString());
                aaa = Abs(Myf.doubleC(Myf.rEsc(reader["ACTUALAMT"].ToString())));
            }
            if (ty == "XX" && (tn == "B1" || tn == "C1"))
            {
                ga = "0";
                aa = (-1 * Abs(Myf.doubleC(Myf.rEsc(reader["AMT"].ToString()))));
                aq = Myf.rEsc(reader["RRNO"].ToString());
                 aaa = Abs(Myf.doubleC(Myf.rEsc(reader["ACTUALAMT"].ToString())));
            }
            // Taxable amount is the bill amount less both VAT parts, and GST is their sum: BILLAMT
            // 1180 with 90 and 90 gives TXA 1000 and GST 180. For a note, ba is already negated
            // here while the VAT parts keep their sign.
            double txa = (ba - vt - avt);
            double gsta = (vt + avt);
            string sft = "1";
            // ADA adds ADD_AMT and add_oth2, and FA carries the net final amount. AMT and PA copy
            // ACTUALAMT and PENDAMT as read, without the sign handling above.
            BillDetail det = new BillDetail
            {
                sft = Myf.rEsc(sft),
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                TYPE = Myf.rEsc(ty),
                VNO = Myf.rEsc(reader["VNO"].ToString()),
                BL = Myf.rEsc(reader["BILL"].ToString()),
                DT = Myf.dtr(reader["DATE"].ToString()),
                GA = Myf.rEsc(ga),
                L1R = Myf.rEsc(reader["LESSADD1RATE"].ToString()),
                L1A = Myf.rEsc(reader["LESSADD1AMT"].ToString()),
                TXA = Myf.rEsc(txa.ToString()),
                GST = Myf.rEsc(gsta.ToString()),
                BA = Myf.rEsc(ba.ToString()),
                RGA = Myf.rEsc(rga.ToString()),
                TDA = Myf.rEsc(ta.ToString()),
                DC = Myf.rEsc(reader["DISCOUNT"].ToString()),
                DCA = Myf.rEsc(reader["billdis"].ToString()),
                OLA = Myf.rEsc(reader["OTH_LESS"].ToString()),
                ADA = Myf.rEsc((Myf.doubleC(reader["ADD_AMT"].ToString()) + Myf.doubleC(reader["add_oth2"].ToString())).ToString()),
                FA = Myf.rEsc(fa2.ToString()),
                AMT = Myf.rEsc(reader["ACTUALAMT"].ToString()),
                PA = Myf.rEsc(reader["PENDAMT"].ToString()),
                DOC = Myf.rEsc(ds)
            };
            return det;
        }
        /// <summary>
        /// One source row; TYPE and VNO here are the row's own TYPE and VNO, not the receipt's
        /// RECTYPE and RECVNO held on Root.
        /// </summary>
        public class BillDetail
        {
            public string sft { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string BL { get; set; }
            public string DT { get; set; }
            public string GA { get; set; }
            public string L1R { get; set; }
            public string L1A { get; set; }
            public string TXA { get; set; }
            public string GST { get; set; }
            public string BA { get; set; }
            public string RGA { get; set; }
            public string TDA { get; set; }
            public string DC { get; set; }
            public string DCA { get; set; }
            public string OLA { get; set; }
            public string ADA { get; set; }
            public string FA { get; set; }
            public string AMT { get; set; }
            public string PA { get; set; }
            public string DOC { get; set; }
        }
        /// <summary>
        /// One receipt group; IDE is the grouping key and billDetails holds its rows in query
        /// order.
        /// </summary>
        public class Root
        {
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string IDE { get; set; }
            public List<BillDetail> billDetails { get; set; }

        }
    }
}
