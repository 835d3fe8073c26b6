using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace sync
{
    class EVRARO_AG_DET
    {
        public static void get()
        {
            string y = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection connection = Myf.getSqlConnection();
            string _qry = Myf.getQuery("DET");
            _qry = _qry != "" ? _qry : "SELECT ENT_NO,CO_PATH,NCBILL_NO,FROM_YEAR_INT as FROM_YEAR,SR_NO,ITEM,IT_RATE,IT_QTY,IT_CUT,IT_PCS,IT_FLD,HSN_CODE,IT_QTY1,IT_AMOUNT,TR_CODE FROM APP_EVRARO_VW_T_AGENCY_DETAIL WHERE FROM_YEAR_INT =" + y + "  order by TR_CODE, CO_PATH, ENT_NO, SR_NO";
            DataTable reader = Myf.dataFromConnStringQry(_qry, connection);
            string partynamex = "";
            List<Root> jsonHolder = new List<Root>();
             try { 
            foreach (DataRow row in reader.Rows)
            {
                string ide = Myf.rEsc(row["ENT_NO"].ToString()) + Myf.rEsc(row["CO_PATH"].ToString()) + Myf.rEsc(row["TR_CODE"].ToString());
                if (ide!=partynamex)  
                {
                    BillDetail billDetail = getdetails(row);
                    var billdetails = new List<BillDetail>();
                    billdetails.Add(billDetail);
                    Root myroot = new Root()
                    {
                        ENT = Myf.rEsc(row["ENT_NO"].ToString()),
                        COP = Myf.rEsc(row["CO_PATH"].ToString()),
                        YR = Myf.rEsc(row["FROM_YEAR"].ToString()),
                        TRC = Myf.rEsc(row["TR_CODE"].ToString()),
                        IDE =  ide,
                        billDetails = billdetails
                        
                    };
                    jsonHolder.Add(myroot);
                    partynamex = ide;
                }
                else
                {
                    int getIndex = jsonHolder.FindIndex(role => role.IDE == partynamex);
                        Root root = jsonHolder[getIndex];
                    var billDetailsx = root.billDetails;
                    BillDetail billDetail = getdetails(row);
                    billDetailsx.Add(billDetail);
                }
            }
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "DET.json"))
            {
                var serializer = new JsonSerializer();
                serializer.Serialize(file, jsonHolder);
                file.Close();
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
            

             }
             catch (Exception ex) {
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail billDetailss = new BillDetail()
            {
                SR = Myf.rEsc(reader["SR_NO"].ToString()),
                
                IT = Myf.rEsc(reader["ITEM"].ToString()),
                RET = Myf.rEsc(reader["IT_RATE"].ToString()),
                MTS = Myf.rEsc(reader["IT_QTY"].ToString()),
                CUT = Myf.rEsc(reader["IT_CUT"].ToString()),
                PCS = Myf.rEsc(reader["IT_PCS"].ToString()),
                FLD = Myf.rEsc(reader["IT_FLD"].ToString()),
                HSN = Myf.rEsc(reader["HSN_CODE"].ToString()),
                NMT = Myf.rEsc(reader["IT_QTY1"].ToString()),
                AMT = Myf.rEsc(reader["IT_AMOUNT"].ToString())
            };
            return billDetailss;
        }
        public class BillDetail
        {
            public string SR { get; set; }
            public string DES { get; set; }
            public string IT { get; set; }
            public string RET { get; set; }
            public string MTS { get; set; }
            public string CUT { get; set; }
            public string PCS { get; set; }
            public string FLD { get; set; }
            public string HSN { get; set; }
            public string NMT { get; set; }
            public string AMT { get; set; }
            public string R1 { get; set; }
            public string R2 { get; set; }
            public string R3 { get; set; }
        }

        public class Root
        {
            public string IDE { get; set; } 
            public string COP { get; set; }
            public string ENT { get; set; }
            public string YR { get; set; }
            public string TRC { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

    }
}
