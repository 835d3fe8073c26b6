using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace sync
{
    class EVRARO_AG_BLS
    {
        public static void get()
        {
            string y = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection connection = Myf.getSqlConnection();
            string _qry = Myf.getAgQuery("BLS");
            _qry = _qry != "" ? _qry : "SELECT BROKER,LOT_NO,FROM_YEAR_INT ,CO_PATH,CO_SHORT,ENT_NO,NCBILL_NO,BILL_DATE,NET_TOT,BUYER,SUPPLIER,TRANSPORT,LR_NO,TR_CODE,SRAL_NO  FROM APP_EVRARO_VW_T_AGENCY  WHERE FROM_YEAR_INT =" + y + " and BUYER <> '' ORDER BY BUYER,BILL_DATE,ENT_NO";
            DataTable reader = Myf.dataFromConnStringQry(_qry, connection);
            string partynamex = "";
            List<Root> jsonHolder = new List<Root>();
            try { 
            foreach (DataRow row in reader.Rows)
            {
                string partyname = Myf.rEsc(row["BUYER"].ToString());
                if (partyname != partynamex)
                {
                    BillDetail billDetail = getdetails(row);
                    var billdetails = new List<BillDetail>();
                    billdetails.Add(billDetail);
                    Root myroot = new Root()
                    {
                        BUY = partyname,
                        billDetails = billdetails
                    };
                    jsonHolder.Add(myroot);
                    partynamex = partyname;
                }
                else
                {
                    int getIndex = jsonHolder.FindIndex(role => role.BUY == partynamex);
                    Root root = jsonHolder[getIndex];
                    var billDetailsx = root.billDetails;
                    BillDetail billDetail = getdetails(row);
                    billDetailsx.Add(billDetail);
                }
            }
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "BLS.json"))
            {
                var serializer = new JsonSerializer();
                serializer.Serialize(file, jsonHolder);
                file.Close();
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
           
        } catch (Exception ex) {
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail billDetailss = new BillDetail()
            {
                YR = Myf.rEsc(reader["FROM_YEAR_INT"].ToString()),
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                ENT = Myf.rEsc(reader["ENT_NO"].ToString()),
                FRM = Myf.rEsc(reader["CO_SHORT"].ToString()),
                BLL = Myf.rEsc(reader["NCBILL_NO"].ToString()),
                DT = Myf.dtr(reader["BILL_DATE"].ToString()),
                BA = Myf.rEsc(reader["NET_TOT"].ToString()),
                SUP = Myf.rEsc(reader["SUPPLIER"].ToString()),
                TRNS = Myf.rEsc(reader["TRANSPORT"].ToString()),
                LRN = Myf.rEsc(reader["LR_NO"].ToString()),
                TRC = Myf.rEsc(reader["TR_CODE"].ToString()),
                SR = Myf.rEsc(reader["SRAL_NO"].ToString()),
                LT = Myf.rEsc(reader["LOT_NO"].ToString()),
                BB = Myf.rEsc(reader["BROKER"].ToString()),
            };
            return billDetailss;
        }
        public class BillDetail
        {
            public string YR { get; set; }
            public string COP { get; set; }
            public string ENT { get; set; }
            public string FRM { get; set; }
            public string BLL { get; set; }
            public string DT { get; set; }
            public string BA { get; set; }
            public string SUP { get; set; }
            public string TRNS { get; set; }
            public string LRN { get; set; }
            public string TRC { get; set; }
            public string SR { get; set; }
            public string LT { get; set; }
            public string BB { get; set; }
        }

        public class Root
        {
            public string BUY { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

    }
}
