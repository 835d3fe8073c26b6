/*
 * Exports the current year's job-work stock rows to JOBWORK.json, one Root per party. get builds
 * the year filter and runs a configured or built-in query against APP_VW_JOBWORK_STOCK. It folds
 * each run of consecutive rows with the same escaped PARTY into one Root, adding a BillDetail per
 * row built by getdetails. Once every row is grouped, the list is written with Json.NET and a
 * progress update is raised, on success or after a caught failure.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace sync
{
    class EVRARO_JOBWORK
    {
        public class BillDetail
        {
            public string ENT { get; set; }
            public string CH { get; set; }
            public string IT { get; set; }
            public string DT { get; set; }
            public string IP { get; set; }
            public string COP { get; set; }
            public string YR { get; set; }
            public string IQ { get; set; }
            public string SR { get; set; }
            public string JRT { get; set; }
            public string IC { get; set; }
            public string BLL { get; set; }
            public string BDT { get; set; }
            public string BCD { get; set; }
            public string TRC { get; set; }
            public string RP { get; set; }
            public string SHP { get; set; }
            public string CNP { get; set; }
            public string PLP { get; set; }
            public string BP { get; set; }
            public string BA { get; set; }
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
             string qry = Myf.getQuery("JOBWORK");
             // The built-in query sorts by AC_CODE, not PARTY, so a party's rows form one group
             // only while they stay adjacent in AC_CODE order. A party that reappears after a
             // different one opens a second Root. The AC_CODE <> '' filter excludes blank accounts
             // but not blank parties.
             qry = qry != "" ? qry : "SELECT AC_CODE, PARTY,ENT_NO,CHLN_NO,NCCHLN_NO,ITEM,CHLN_DATE,ISS_PCS,CO_PATH,FROM_YEAR_INT as FROM_YEAR,ISS_QTY,NO_SR,JOB_RATE,IT_CUT,  BILLNO,BILLDT,BR_CODE AS BROKER,TR_CODE,REC_PCS,SHORT_PCS,CONS_PCS,PLAIN_PCS,BAL_PCS,BAL_AMT  FROM APP_VW_JOBWORK_STOCK WHERE FROM_YEAR_INT =" + tyear + " AND AC_CODE <> ''   order by AC_CODE,CHLN_DATE,CHLN_NO";
             DataTable dataTable = Myf.dataFromConnStringQry(qry, conn);
             // The empty string marks that no group has been opened yet. If the first row's PARTY
             // is also empty, it takes the else branch, FindIndex returns -1, and list[-1] throws
             // into the catch, so no file is written.
             string partynamex = "";
             List<Root> list = new List<Root>();
            {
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
                            // FindIndex returns the earliest Root with this name. For adjacent
                            // rows that is the Root just added, but after a party reappears, the
                            // following rows join its first Root rather than the newest one.
                            int index = list.FindIndex(role => role.PARTY == partynamex);
                            var r = list[index];

                            List<EVRARO_JOBWORK.BillDetail> billDetails = r.billDetails;
                            EVRARO_JOBWORK.BillDetail billDetail = getdetails(dr);
                            billDetails.Add(billDetail);

                        }
                    }
                    // CreateText overwrites JOBWORK.json only after the loop has finished, so a
                    // row that throws leaves the previous file in place.
                    using (StreamWriter writer = File.CreateText("" + HOME.home.localJsonPath + "JOBWORK.json"))
                        {
                            JsonSerializer serializer = new JsonSerializer();
                            serializer.Serialize(writer, list);
                            writer.Close();
                            HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                        }
                }
                catch (Exception er)
                {
                    Myf.writeError(er.ToString());
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
        }

        /// <summary>
        /// Maps one row to a BillDetail. CHLN_DATE goes through Myf.dtr, while BILLDT is only
        /// escaped with Myf.rEsc. CH takes NCCHLN_NO rather than CHLN_NO, and BROKER is the alias
        /// the query gives BR_CODE, so a configured query must supply these exact names.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail bDtl = new BillDetail
            {
                ENT = Myf.rEsc(reader["ENT_NO"].ToString()),
                CH = Myf.rEsc(reader["NCCHLN_NO"].ToString()),
                IT = Myf.rEsc(reader["ITEM"].ToString()),
                DT = Myf.dtr(reader["CHLN_DATE"].ToString()),
                IP = Myf.rEsc(reader["ISS_PCS"].ToString()),
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                YR= Myf.rEsc(reader["FROM_YEAR"].ToString()),
                IQ= Myf.rEsc(reader["ISS_QTY"].ToString()),
                SR=Myf.rEsc(reader["NO_SR"].ToString()),
                JRT= Myf.rEsc(reader["JOB_RATE"].ToString()),
                IC= Myf.rEsc(reader["IT_CUT"].ToString()),
                BLL= Myf.rEsc(reader["BILLNO"].ToString()),
                BDT= Myf.rEsc(reader["BILLDT"].ToString()),
                BCD=Myf.rEsc(reader["BROKER"].ToString()),
                TRC=Myf.rEsc(reader["TR_CODE"].ToString()),
                RP=Myf.rEsc(reader["REC_PCS"].ToString()),
                SHP=Myf.rEsc(reader["SHORT_PCS"].ToString()),
                CNP=Myf.rEsc(reader["CONS_PCS"].ToString()),
                PLP=Myf.rEsc(reader["PLAIN_PCS"].ToString()),
                BP= Myf.rEsc(reader["BAL_PCS"].ToString()),
                BA= Myf.rEsc(reader["BAL_AMT"].ToString()),
            };
            return bDtl;
        }

    }
}
