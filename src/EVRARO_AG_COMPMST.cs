using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace sync
{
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
}
