/*
 * Exports the current year's entry lines to CHALTRN.json, grouped by company path plus entry
 * number. get runs a configured or built-in query and walks the rows in order. It gathers each run
 * of rows sharing a key into one Root, whose billDetails hold one BillDetail per row built by
 * getdetails. The grouped list is then serialized and a progress update is sent to the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Newtonsoft.Json;
using System.IO;

namespace sync
{
    class EVRARO_CHALTRN
    {
        public class BillDetail
        {
            public string SR { get; set; }
            public string IP { get; set; }
            public string IQ { get; set; }
            public string RQ { get; set; }
        }

        public class Root
        {
            public string IDE { get; set; }
            public string COP { get; set; }
            public string ENT { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

        public static void get()
        {
             // Builds a four-digit year from the first two characters, so a year text starting
             // "23" gives "2023". This line, the connection and the query run all sit outside the
             // try, so their exceptions reach the caller instead of writeError.
             string tyear = "20" + HOME.home.year.Substring(0, 2);
             var conn = Myf.getSqlConnection();
             string qry = Myf.getQuery("CHALTRN");
             // The built-in query sorts by CO_PATH and ENT_NO so that each entry's rows are
             // adjacent. A configured query must keep that order and return every column
             // getdetails reads.
             qry = qry != "" ? qry : "SELECT    I_MILL_DT.CO_PATH,I_MILL_DT.ENT_NO,I_MILL_DT.SR_NO,I_MILL_DT.IT_PCS,I_MILL_DT.IT_QTY,I_MILL_DT.REC_QTY, J_COMPANY.FROM_YEAR_INT FROM I_MILL_DT INNER JOIN    J_COMPANY ON I_MILL_DT.CO_PATH = J_COMPANY.CO_PATH WHERE FROM_YEAR_INT = " + tyear + "  ORDER BY I_MILL_DT.CO_PATH,I_MILL_DT.ENT_NO,I_MILL_DT.SR_NO";
             DataTable dataTable = Myf.dataFromConnStringQry(qry, conn);
             string partynamex = "";
             List<Root> list = new List<Root>();
            {
                try
                {
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        // The two parts are joined with no separator, so "A1" plus "23" and "A12"
                        // plus "3" both give the key "A123".
                        string ide = Myf.rEsc(dr["CO_PATH"].ToString()) + Myf.rEsc(dr["ENT_NO"].ToString());
                        if (ide != partynamex)
                         {
                             BillDetail bDtl = (getdetails(dr));
                             var l = new List<BillDetail>();
                             l.Add(bDtl);
                             var r = new Root { 
                                 IDE = ide,
                                 COP= Myf.rEsc(dr["CO_PATH"].ToString()),
                                 ENT= Myf.rEsc(dr["ENT_NO"].ToString()),
                                 billDetails = l }; 
                             list.Add(r);
                            partynamex = ide;
                         }
                        else
                        {
                            // With sorted rows the match is the Root added last, found by a linear
                            // scan from the start of the list.
                            int index = list.FindIndex(role => role.IDE == partynamex);
                            var r = list[index];

                            List<EVRARO_CHALTRN.BillDetail> billDetails = r.billDetails;
                            EVRARO_CHALTRN.BillDetail billDetail = getdetails(dr);
                            billDetails.Add(billDetail);

                        }
                    }
                    using (StreamWriter writer = File.CreateText("" + HOME.home.localJsonPath + "CHALTRN.json"))
                        {
                            JsonSerializer serializer = new JsonSerializer();
                            serializer.Serialize(writer, list);
                            writer.Close();
                            // Progress is signalled here or in the catch, so the UI advances even
                            // when the loop or the write throws.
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
        /// Copies four columns through Myf.rEsc. A DBNull value becomes an empty string before
        /// escaping, and a missing column makes the indexer throw into get's catch.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail bDtl = new BillDetail
            {
                SR = Myf.rEsc(reader["SR_NO"].ToString()),
                IP=Myf.rEsc(reader["IT_PCS"].ToString()),
                IQ=Myf.rEsc(reader["IT_QTY"].ToString()),
                RQ=Myf.rEsc(reader["REC_QTY"].ToString()),
            };
            return bDtl;
        }

    }
}
