using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace sync
{
    class EVRARO_AG_BILLREC
    {
        public static void get()
        {
            string y = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection connection = Myf.getSqlConnection();
            string _qry = Myf.getQuery("BILLREC");
            _qry = _qry != "" ? _qry : "SELECT COMMI_AMT,BILL_DATE, AMT_1,AMT_2,AMT_3,AMT_4,AMT_5,AMT_6,AMT_7,  Z.FROM_YEAR_INT,  A.CO_PATH, A.REC_PAY, A.TR_CODE, A.ENT_NO, A.SRAL_NO, A.REC_DATE, A.REC_AMT, A.REMARK_1, A.REMARK_2, B.NEW, B.INVOICE, B.BILL_AMT, B.ADJUST, C.AC_NAME AS BUYER,  E.AC_NAME AS SUPPLIER, A.NewCbForm FROM  dbo.T_AGENCY_CASH_MN AS A INNER JOIN dbo.T_AGENCY_CASH_RPD AS B ON A.CO_PATH = B.CO_PATH AND A.ENT_NO = B.ENT_NO INNER JOIN dbo.MST_AC_MAST AS C ON A.CO_PATH = C.CO_PATH AND A.AC_CODE = C.AC_CODE INNER JOIN dbo.MST_AC_MAST AS E ON A.CO_PATH = E.CO_PATH AND A.SUP_CODE = E.AC_CODE INNER JOIN dbo.J_COMPANY AS Z ON A.CO_PATH = Z.CO_PATH  WHERE Z.FROM_YEAR_INT =" + y + " ORDER BY A.CO_PATH,A.ENT_NO,A.SRAL_NO";
            DataTable reader = Myf.dataFromConnStringQry(_qry, connection);
            string partynamex = "";
            List<Root> jsonHolder = new List<Root>();
             try { 
            foreach (DataRow row in reader.Rows)
            {
                string ide = Myf.rEsc(row["ENT_NO"].ToString()) + Myf.rEsc(row["CO_PATH"].ToString()) + Myf.rEsc(row["SRAL_NO"].ToString());
                if (ide != partynamex)
                {
                    BillDetail billDetail = getdetails(row);
                    var billdetails = new List<BillDetail>();
                    billdetails.Add(billDetail);
                    Root myroot = new Root()
                    {
                            COP = Myf.rEsc(row["CO_PATH"].ToString()),
                            ENT = Myf.rEsc(row["ENT_NO"].ToString()),
                            SRNO = Myf.rEsc(row["SRAL_NO"].ToString()),
                            CM = Myf.rEsc(row["COMMI_AMT"].ToString()),
                            IDE = ide,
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
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "BILLREC.json"))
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
                YR = Myf.rEsc(reader["FROM_YEAR_INT"].ToString()),
                RD = Myf.dtr(reader["REC_DATE"].ToString()),
                BD = Myf.dtr(reader["BILL_DATE"].ToString()),
                RA = Myf.rEsc(reader["REC_AMT"].ToString()),
                BL = Myf.rEsc(reader["INVOICE"].ToString()),
                BA = Myf.rEsc(reader["BILL_AMT"].ToString()),
                AD = Myf.rEsc(reader["ADJUST"].ToString()),
                RG = Myf.rEsc(reader["AMT_1"].ToString()),
                RTD = Myf.rEsc(reader["AMT_2"].ToString()),
                D = Myf.rEsc(reader["AMT_3"].ToString()),
                BC = Myf.rEsc(reader["AMT_4"].ToString()),
                I = Myf.rEsc(reader["AMT_5"].ToString()),
                O = Myf.rEsc(reader["AMT_6"].ToString()),
                A = Myf.rEsc(reader["AMT_7"].ToString()),
            };
            return billDetailss;
        }
        public class BillDetail
        {
            public string YR { get; set; }
            public string RD { get; set; }
            public string BD { get; set; }
            public string RA { get; set; }
            public string BL { get; set; }
            public string BA { get; set; }
            public string AD { get; set; }
            public string RG { get; set; }
            public string RTD { get; set; }
            public string D { get; set; }
            public string BC { get; set; }
            public string I { get; set; }
            public string O { get; set; }
            public string A { get; set; }
        }

        public class Root
        {
            public string IDE { get; set; }
            public string COP { get; set; }
            public string ENT { get; set; }
            public string SRNO { get; set; }
            public string CM { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

    }
}
