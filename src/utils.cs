using Firebase.Storage;
using Google.Cloud.Firestore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;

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
            string year = HOME.home.year;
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
                    int count = jsonHolder.Count();
                    int getIndex = jsonHolder.FindIndex(role => role.BUY == partynamex);
                    Root root = jsonHolder[getIndex];
                    var billDetailsx = root.billDetails;
                    BillDetail billDetail = getdetails(row);
                    billDetailsx.Add(billDetail);
                    root.billDetails = billDetailsx;
                    jsonHolder[getIndex] = root;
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
            string year = HOME.home.year;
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
    class EVRARO_AG_COMPMST
    {

        public static void get()
        {
            string y = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection connection = Myf.getSqlConnection();
            string _qry = Myf.getQuery("COMPMST");
            _qry = _qry != "" ? _qry : "SELECT * FROM J_COMPANY WHERE FROM_YEAR_INT= " + y;
            DataTable reader = Myf.dataFromConnStringQry(_qry, connection);
            List<Root> jsonHolder = new List<Root>();
            string year = HOME.home.year;
             try {
                foreach (DataRow row in reader.Rows)
            {
                    HOME.home.isConnOk = true;
            Root root = new Root()
            {
                COD = Myf.rEsc(row["CO_CODE"].ToString()),

                COP = Myf.rEsc(row["CO_PATH"].ToString()),
                YR =  Myf.rEsc(row["FROM_YEAR"].ToString()),
                FRM = Myf.rEsc(row["CO_SHORT"].ToString()),
                NAME = Myf.rEsc(row["CO_NAME"].ToString()),
                DSG = Myf.rEsc(row["CO_DESIGNATION"].ToString()),
                WRK = Myf.rEsc(row["CO_WORK"].ToString()),
                AD1 = Myf.rEsc(row["CO_ADD_1"].ToString()),
                AD2 = Myf.rEsc(row["CO_ADD_2"].ToString()),
                CT = Myf.rEsc(row["CO_CITY"].ToString()),
                P1 = Myf.rEsc(row["CO_PHONE_1"].ToString()),
                P2 = Myf.rEsc(row["CO_PHONE_2"].ToString()),
                P3 = Myf.rEsc(row["CO_PHONE_3"].ToString()),
                M1 = Myf.rEsc(row["CO_MOBILE_1"].ToString()),
                EML = Myf.rEsc(row["CO_EMAIL"].ToString()),
                SITE = Myf.rEsc(row["CO_WEBSITE"].ToString()),
                PNO = Myf.rEsc(row["CO_PAN_NO"].ToString()),
                PNC = Myf.rEsc(row["CO_PINCODE"].ToString()),
                GST = Myf.rEsc(row["CO_NW_GST_NO"].ToString()),
                ADR = Myf.rEsc(row["CO_ADHAR_NO"].ToString()),
                CBD = Myf.rEsc(row["CO_BANK_DETAIL"].ToString())
            };
                    jsonHolder.Add(root);
                }
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "COMPMST.json"))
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
        public class Root
        {
            public string COD { get; set; }
            public string COP { get; set; }
            public string YR { get; set; }
            public string FRM { get; set; }
            public string NAME { get; set; }
            public string DSG { get; set; }
            public string WRK { get; set; }
            public string AD1 { get; set; }
            public string AD2 { get; set; }
            public string CT { get; set; }
            public string P1 { get; set; }
            public string P2 { get; set; }
            public string P3 { get; set; }
            public string M1 { get; set; }
            public string EML { get; set; }
            public string SITE { get; set; }
            public string PNO { get; set; }
            public string PNC { get; set; }
            public string GST { get; set; }
            public string ADR { get; set; }
            public string CBD { get; set; }
        }
    }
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
            string year = HOME.home.year;
             try { 
            foreach (DataRow row in reader.Rows)
            {
                string partyname = Myf.rEsc(row["ENT_NO"].ToString()) + Myf.rEsc(row["CO_PATH"].ToString()) + Myf.rEsc(row["SRAL_NO"].ToString());
                if (partyname != partynamex)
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
                            IDE = partyname,
                            billDetails = billdetails
                    };
                    jsonHolder.Add(myroot);
                    partynamex = partyname;
                }
                else
                {
                    int count = jsonHolder.Count();
                    int getIndex = jsonHolder.FindIndex(role => role.IDE == partynamex);
                    Root root = jsonHolder[getIndex];
                    var billDetailsx = root.billDetails;
                    BillDetail billDetail = getdetails(row);
                    billDetailsx.Add(billDetail);
                    root.billDetails = billDetailsx;
                    jsonHolder[getIndex] = root;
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
            string year = HOME.home.year;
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
            string year = HOME.home.year;
             try { 
            foreach (DataRow row in reader.Rows)
            {
                string partyname = Myf.rEsc(row["ENT_NO"].ToString()) + Myf.rEsc(row["CO_PATH"].ToString()) + Myf.rEsc(row["TR_CODE"].ToString());
                if (partyname!=partynamex)  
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
                        IDE =  partyname,
                        billDetails = billdetails
                        
                    };
                    jsonHolder.Add(myroot);
                    partynamex = partyname;
                }
                else
                {
                    int count = jsonHolder.Count();
                    int getIndex = jsonHolder.FindIndex(role => role.IDE == partynamex);
                        Root root = jsonHolder[getIndex];
                    var billDetailsx = root.billDetails;
                    BillDetail billDetail = getdetails(row);
                    billDetailsx.Add(billDetail);
                    root.billDetails = billDetailsx;
                    jsonHolder[getIndex] = root;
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
            string year = HOME.home.year;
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
    class EVRARO_AG_LEDGER
    {
        public static void get()
        {
            string y = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection connection = Myf.getSqlConnection();
            string _qry = Myf.getQuery("LEDGER");
            _qry = _qry != "" ? _qry : "SELECT SR_NO, AC_CODE,AC_NAME,ENT_NO,FROM_YEAR_INT as FROM_YEAR,CO_PATH,CO_SHORT,BOOK_NAME,NCBILL_NO,REMARK_1,REMARK_2,DR_AMOUNT,CR_AMOUNT,    CO_SHORT,ENT_NO,PEND,ENT_DATE,TR_TYPE,ACC_PAY,TR_CODE,CHQ_DD_NO    FROM APP_EVRARO_VW_LEDGER_ACCOUNT WHERE FROM_YEAR_INT =" + y + " and AC_CODE <> 0 AND(DR_AMOUNT <> 0 OR CR_AMOUNT <> 0)    ORDER BY AC_NAME,ENT_DATE";
            DataTable reader = Myf.dataFromConnStringQry(_qry, connection);
            string partynamex = "";
            List<Root> jsonHolder = new List<Root>();
            string year = HOME.home.year;
             try {
            foreach (DataRow row in reader.Rows)
            {
                string partyname = Myf.rEsc(row["AC_NAME"].ToString());
                if (partyname != partynamex)
                {
                    BillDetail billDetail = getdetails(row);
                    var billdetails = new List<BillDetail>();
                    billdetails.Add(billDetail);
                    Root myroot = new Root()
                    {
                        PARTY = partyname,
                        billDetails = billdetails
                    };
                    jsonHolder.Add(myroot);
                    partynamex = partyname;
                }
                else
                {
                    int count = jsonHolder.Count();
                    int getIndex = jsonHolder.FindIndex(role => role.PARTY == partynamex);
                    Root root = jsonHolder[getIndex];
                    var billDetailsx = root.billDetails;
                    BillDetail billDetail = getdetails(row);
                    billDetailsx.Add(billDetail);
                    root.billDetails = billDetailsx;
                    jsonHolder[getIndex] = root;
                }
            }
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "LEDGER.json"))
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
            string year = HOME.home.year;
            BillDetail billDetailss = new BillDetail()
            {
                ENT = Myf.rEsc(reader["ENT_NO"].ToString()),
                YR = Myf.rEsc(reader["FROM_YEAR"].ToString()),
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                FRM = Myf.rEsc(reader["CO_SHORT"].ToString()),
                RFN = Myf.rEsc(reader["BOOK_NAME"].ToString()),
                BLL = Myf.rEsc(reader["NCBILL_NO"].ToString()),
                RMK1 = Myf.rEsc(reader["REMARK_1"].ToString()),
                R2 = Myf.rEsc(reader["REMARK_2"].ToString()),
                DRA = Myf.rEsc(reader["DR_AMOUNT"].ToString()),
                CRA = Myf.rEsc(reader["CR_AMOUNT"].ToString()),
                PD = Myf.rEsc(reader["PEND"].ToString()),
                DT = Myf.dtr(reader["ENT_DATE"].ToString()),
                TRT = Myf.rEsc(reader["TR_TYPE"].ToString()),
                ACB = Myf.rEsc(reader["ACC_PAY"].ToString()),
                TRC = Myf.rEsc(reader["TR_CODE"].ToString()),
                CHQ = Myf.rEsc(reader["CHQ_DD_NO"].ToString()),
                SR = Myf.rEsc(reader["SR_NO"].ToString())
            };
            return billDetailss;
        }
        public class BillDetail
        {
            public string ENT { get; set; }
            public string YR { get; set; }
            public string COP { get; set; }
            public string FRM { get; set; }
            public string RFN { get; set; }
            public string BLL { get; set; }
            public string RMK1 { get; set; }
            public string R2 { get; set; }
            public string DRA { get; set; }
            public string CRA { get; set; }
            public string PD { get; set; }
            public string DT { get; set; }
            public string TRT { get; set; }
            public string ACB { get; set; }
            public string TRC { get; set; }
            public string CHQ { get; set; }
            public string SR { get; set; }
        }

        public class Root
        {
            public string PARTY { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

    }
}
