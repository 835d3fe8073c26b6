/*
 * Exports the current year's process stock details to MILL.json, one Root per mill name. get runs
 * a configured or built-in query on APP_VW_PROCESS_STOCK_DTL and walks the rows sorted by
 * MILL_NAME. It groups each run of equal escaped names, converting every row to a BillDetail
 * through getdetails. It then serializes the list with Json.NET and signals progress to the UI.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace sync
{
    class EVRARO_MILL
    {
        public class BillDetail
        {
            public string ENT { get; set; }
            public string CH { get; set; }
            public string LT { get; set; }
            public string IT { get; set; }
            public string DT { get; set; }
            public string PP { get; set; }
            public string FRM { get; set; }
            public string PBN { get; set; }
            public string IP { get; set; }
            public string IQ { get; set; }
            public string COP { get; set; }
            public string YR { get; set; }
            public string SR { get; set; }
            public string RP { get; set; }
            public string RQ { get; set; }
            public string BP { get; set; }
            public string BQ { get; set; }
            public string PA { get; set; }
            public string MRT { get; set; }
            public string PND { get; set; }
            public string R1 { get; set; }
            public string R2 { get; set; }
            public string MS { get; set; }
            public string TR { get; set; }
            public string LR { get; set; }
        }

        public class Root
        {
            public string MLN { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

        public static void get()
        {
            // Substring(0, 2) throws for a year text shorter than two characters. That happens
            // before the try, so the failure is not logged by writeError.
            string tyear = "20" + HOME.home.year.Substring(0, 2);
            var conn = Myf.getSqlConnection();
            string qry = Myf.getQuery("MILL");
            // FROM_YEAR_INT is selected both plainly and as FROM_YEAR, and getdetails reads the
            // alias. MILL_NAME <> '' keeps the first key non-empty, which matters because the
            // empty string stands for no group yet. Sorting by MILL_NAME first makes each mill's
            // rows consecutive, ordered by CHLN_DATE and CHLN_NO within it.
            qry = qry != "" ? qry : "SELECT FROM_YEAR_INT,REMARK_1,REMARK_2,MASTER_NAME,TRANSPORT,LR_NO,  MILL_NAME,ENT_NO,NCCHLN_NO,CHLN_NO,LOT_NO,ITEM_NAME,CHLN_DATE, PURCHASE_PARTY,CO_SHORT,PU_BILLNO, ISS_PCS,ISS_QTY,CO_PATH,FROM_YEAR_INT as FROM_YEAR,SRAL_NO,REC_PCS,REC_QTY,BAL_PCS,BAL_QTY,PU_AMOUNT,JOB_RATE,PENDING FROM APP_VW_PROCESS_STOCK_DTL where FROM_YEAR_INT =" + tyear + " and MILL_NAME <> '' ORDER BY MILL_NAME,CHLN_DATE,CHLN_NO";
            DataTable dataTable = Myf.dataFromConnStringQry(qry, conn);
            string partynamex = "";
            List<Root> list = new List<Root>();
            try
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    string tname = Myf.rEsc(dr["MILL_NAME"].ToString());
                    // A name that differs from the previous row opens a new Root. With an unsorted
                    // configured query, rows A, A, B, A give groups A(2) and B(1), then a third
                    // Root for the last A; any A rows right after it join the first A group,
                    // because that is the one FindIndex finds.
                    if (tname != partynamex)
                    {
                        BillDetail bDtl = (getdetails(dr));
                        var l = new List<BillDetail>();
                        l.Add(bDtl);
                        var r = new Root { MLN = tname, billDetails = l };
                        list.Add(r);
                        partynamex = tname;
                    }
                    else
                    {
                        int index = list.FindIndex(role => role.MLN == partynamex);
                        var r = list[index];

                        List<EVRARO_MILL.BillDetail> billDetails = r.billDetails;
                        EVRARO_MILL.BillDetail billDetail = getdetails(dr);
                        billDetails.Add(billDetail);

                    }
                }
                // The whole list is serialized in one pass; when the query returns no rows, the
                // file holds an empty JSON array.
                using (StreamWriter writer = File.CreateText("" + HOME.home.localJsonPath + "MILL.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(writer, list);
                    writer.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception er)
            {
                // Any exception from the loop or the write is logged in full. The old file
                // survives unless CreateText had already run.
                Myf.writeError(er.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// Copies 25 columns into a BillDetail. Only CHLN_DATE goes through Myf.dtr; the rest use
        /// Myf.rEsc. CH takes NCCHLN_NO, FRM takes CO_SHORT and MRT takes JOB_RATE, so the short
        /// property names do not always echo the source column.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail bDtl = new BillDetail
            {
                ENT = Myf.rEsc(reader["ENT_NO"].ToString()),
                CH = Myf.rEsc(reader["NCCHLN_NO"].ToString()),
                LT = Myf.rEsc(reader["LOT_NO"].ToString()),
                IT = Myf.rEsc(reader["ITEM_NAME"].ToString()),
                DT = Myf.dtr(reader["CHLN_DATE"].ToString()),
                PP = Myf.rEsc(reader["PURCHASE_PARTY"].ToString()),
                FRM = Myf.rEsc(reader["CO_SHORT"].ToString()),
                PBN = Myf.rEsc(reader["PU_BILLNO"].ToString()),
                IP = Myf.rEsc(reader["ISS_PCS"].ToString()),
                IQ = Myf.rEsc(reader["ISS_QTY"].ToString()),
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                YR= Myf.rEsc(reader["FROM_YEAR"].ToString()),
                SR= Myf.rEsc(reader["SRAL_NO"].ToString()),
                RP= Myf.rEsc(reader["REC_PCS"].ToString()),
                RQ= Myf.rEsc(reader["REC_QTY"].ToString()),
                BP= Myf.rEsc(reader["BAL_PCS"].ToString()),
                BQ= Myf.rEsc(reader["BAL_QTY"].ToString()),
                PA= Myf.rEsc(reader["PU_AMOUNT"].ToString()),
                MRT= Myf.rEsc(reader["JOB_RATE"].ToString()),
                PND= Myf.rEsc(reader["PENDING"].ToString()),
                R1= Myf.rEsc(reader["REMARK_1"].ToString()),
                R2= Myf.rEsc(reader["REMARK_2"].ToString()),
                MS= Myf.rEsc(reader["MASTER_NAME"].ToString()),
                TR= Myf.rEsc(reader["TRANSPORT"].ToString()),
                LR= Myf.rEsc(reader["LR_NO"].ToString()),
                
            };
            return bDtl;
        }

    }
}
