/*
 * Exports the current year's sales bills with a non-zero balance to OUTSTANDING.json, grouped by
 * party. get pulls rows from APP_EVRARO_VW_OS_SALES_ALL through a configured or built-in query. It
 * folds consecutive rows with the same escaped PARTY into one Root and turns each row into a
 * BillDetail with getdetails. It then serializes the list and signals progress.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace sync
{
    class EVRARO_OUTSTANDING
    {
        public class BillDetail
        {
            public string IDE { get; set; }
            public string DT { get; set; }
            public string BCD { get; set; }
            public string BLL { get; set; }
            public string FRM { get; set; }
            public string BAMT { get; set; }
            public string TADJ { get; set; }
            public string GRA { get; set; }
            public string TDC { get; set; }
            public string TBL { get; set; }
            public string PND { get; set; }
            public string BK { get; set; }
            public string YR { get; set; }
            public string OC { get; set; }
            public string COP { get; set; }
            public string TRC { get; set; }
            public string UA { get; set; }
            public string ON { get; set; }
            public string C { get; set; }
            public string D { get; set; }
        }

        public class Root
        {
            public string PARTY { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

        public static void get()
        {
            string tyear = "20" + HOME.home.year.Substring(0, 2);
            var conn = Myf.getSqlConnection();
            string qry = Myf.getQuery("OUTSTANDING");
            // The built-in filter drops zero balances, blank parties and any party containing CASH
            // IN HAND. It sorts by PARTY, BILL_DATE and ENT_NO, so each party's bills are adjacent
            // and in date order. Q_UNADJ and FROM_TBL are literal columns, and DISC_AMT is
            // selected as TOT_TOT_DISC but getdetails does not read it.
            qry = qry != "" ? qry : "SELECT CITY, DISCOUNT,OLD_NEW,JV_ADLS,TR_CODE,PARTY,ENT_NO,BILL_DATE,BROKER,NCBILL_NO,CO_SHORT,NET_TOT,PAID_AMT as ADJUST,SALERTN_AMT as SLR_AMT,DISC_AMT as TOT_TOT_DISC,   BAL_AMT as TOT_BALANCE,PEND,BOOK,FROM_YEAR_INT,OPEN_CLOSE,CO_PATH,'' AS Q_UNADJ,'QO1' AS FROM_TBL   FROM APP_EVRARO_VW_OS_SALES_ALL WHERE FROM_YEAR_INT =" + tyear + " AND PARTY <> '' and BAL_AMT<>0 and PARTY NOT LIKE '%CASH IN HAND%'   ORDER BY PARTY,BILL_DATE,ENT_NO";
            DataTable dataTable = Myf.dataFromConnStringQry(qry, conn);
            // Holds the key of the group being filled. Starting at "" relies on the PARTY <> ''
            // filter, so that the first row always opens a new Root.
            string partynamex = "";
            List<Root> list = new List<Root>();
            try
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    string tname = Myf.rEsc(dr["PARTY"].ToString());
                    if (tname != partynamex)
                    {
                        BillDetail bDtl = (getdetails(dr));
                        var l = new List<BillDetail>();
                        l.Add(bDtl);
                        var r = new Root { PARTY = tname, billDetails = l };
                        list.Add(r);
                        partynamex = tname;
                    }
                    else
                    {
                        // Reached only for rows that repeat the previous party, so with a
                        // non-empty key FindIndex finds a match and list[index] stays in range.
                        int index = list.FindIndex(role => role.PARTY == partynamex);
                        var r = list[index];

                        List<EVRARO_OUTSTANDING.BillDetail> billDetails = r.billDetails;
                        EVRARO_OUTSTANDING.BillDetail billDetail = getdetails(dr);
                        billDetails.Add(billDetail);

                    }
                }
                using (StreamWriter writer = File.CreateText("" + HOME.home.localJsonPath + "OUTSTANDING.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(writer, list);
                    writer.Close();
                    // Progress is reported after the file is closed, and the catch reports it too,
                    // so every run that reaches the try sends exactly one tick.
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception er)
            {
                Myf.writeError(er.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// Fills 20 properties. TDC comes from JV_ADLS, GRA from SLR_AMT (the alias of
        /// SALERTN_AMT), TADJ from ADJUST (the alias of PAID_AMT) and TBL from TOT_BALANCE (the
        /// alias of BAL_AMT). A configured query must use these aliases, or the indexer throws.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail bDtl = new BillDetail
            {
                IDE = Myf.rEsc(reader["ENT_NO"].ToString()),
                DT = Myf.dtr(reader["BILL_DATE"].ToString()),
                BCD=Myf.rEsc(reader["BROKER"].ToString()),
                BLL = Myf.rEsc(reader["NCBILL_NO"].ToString()),
                FRM = Myf.rEsc(reader["CO_SHORT"].ToString()),
                BAMT = Myf.rEsc(reader["NET_TOT"].ToString()),
                TADJ= Myf.rEsc(reader["ADJUST"].ToString()),
                GRA= Myf.rEsc(reader["SLR_AMT"].ToString()),
                TDC= Myf.rEsc(reader["JV_ADLS"].ToString()),
                TBL= Myf.rEsc(reader["TOT_BALANCE"].ToString()),
                PND= Myf.rEsc(reader["PEND"].ToString()),
                BK= Myf.rEsc(reader["BOOK"].ToString()),
                YR= Myf.rEsc(reader["FROM_YEAR_INT"].ToString()),
                OC= Myf.rEsc(reader["OPEN_CLOSE"].ToString()),
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                TRC= Myf.rEsc(reader["TR_CODE"].ToString()),
                UA= Myf.rEsc(reader["Q_UNADJ"].ToString()),
                ON = Myf.rEsc(reader["OLD_NEW"].ToString()),
                D = Myf.rEsc(reader["DISCOUNT"].ToString()),
                C = Myf.rEsc(reader["CITY"].ToString()),
            };
            return bDtl;
        }

    }
}
