/*
 * Exports the account master to MST.json as a flat list of value and label entries. get uses the
 * user query or a built-in select on MASTER and runs it on the SQL or Access connection according
 * to the SQL setting. Each row becomes a Root with a running UID, a composed display label, the
 * account code as value, and the remaining columns under short keys. The list is serialized with
 * Json.NET, and the progress display advances on success or after a caught failure.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace sync
{
    class MST
    {
        public static void get()
        {
            OdbcConnection _conn = Myf.getAccessConnection();
            OdbcConnection _fsqlConn = Myf.getSqlConnection();

            String qry = Myf.getQuery("MST");
            // GCODE is selected twice, and below it feeds both the GCODE and GP keys.
            qry = qry != "" ? qry : @"SELECT crdays, dhara, code, NAME, CITY1, ADATIYA, ATYPE, ADDRESS1, ADDRESS2, STATE1, PHONE1, PHONE2, FAX1, EMAIL, MOBILE, GCODE,
                TRANSPORT, PACKING, CONTACT, STATION, PINNO, bank_acno, bank_name, bank_code, PARTY_GRADE, gstin, distance, GCODE, market FROM MASTER";

            DataTable DT;
            // The query runs before the try block, so an error while loading MASTER is not handled
            // by the catch below.
            if (HOME.home.SQL.Contains("SQL_")) DT = Myf.dataFromConnStringQry(qry, _fsqlConn); else DT = Myf.dataFromConnStringQry(qry, _conn);

            List<MST.Root> updateRoot = new List<MST.Root>();
            // uid is incremented before use, so the first row gets UID 1. The numbers follow the
            // row order the source returns, since the default query has no ORDER BY.
            int uid = 0;

            try
            {
                foreach (DataRow reader in DT.Rows)
                {
                    uid++;
                    string atype = reader["ATYPE"].ToString();
                    // The label joins name, both address lines, city, broker and GSTIN with fixed
                    // separators. For name A, addresses X and Y, city C, broker B and GSTIN G it
                    // reads "A , X Y  , C  ,  B  ,  G". Empty parts leave their separators in
                    // place.
                    string lable = Myf.rEsc(reader["NAME"].ToString()) + " , " + Myf.rEsc(reader["ADDRESS1"].ToString()) + " " + Myf.rEsc(reader["ADDRESS2"].ToString())
                    + "  , " + Myf.rEsc(reader["CITY1"].ToString()) + "  ,  " + Myf.rEsc(reader["ADATIYA"].ToString()) + "  ,  " + Myf.rEsc(reader["gstin"].ToString());

                    // Rows whose raw ATYPE text is exactly 101 get the name alone as label. The
                    // check uses the unescaped value, so text such as " 101" does not match.
                    if (atype == "101")
                    {
                        lable = Myf.rEsc(reader["NAME"].ToString());
                    }
                    var client = new MST.Root
                    {
                        UID = uid,
                        label = lable,
                        value = Myf.rEsc(reader["code"].ToString()),
                        partyname = Myf.rEsc(reader["NAME"].ToString()),
                        city = Myf.rEsc(reader["CITY1"].ToString()),
                        broker = Myf.rEsc(reader["ADATIYA"].ToString()),
                        ATYPE = Myf.rEsc(reader["ATYPE"].ToString()),
                        AD1 = Myf.rEsc(reader["ADDRESS1"].ToString()),
                        AD2 = Myf.rEsc(reader["ADDRESS2"].ToString()),
                        ST1 = Myf.rEsc(reader["STATE1"].ToString()),
                        PH1 = Myf.rEsc(reader["PHONE1"].ToString()),
                        PH2 = Myf.rEsc(reader["PHONE2"].ToString()),
                        FX1 = Myf.rEsc(reader["FAX1"].ToString()),
                        EML = Myf.rEsc(reader["EMAIL"].ToString()),
                        MO = Myf.rEsc(reader["MOBILE"].ToString()),
                        GCODE = Myf.rEsc(reader["GCODE"].ToString()),
                        TRSPT = Myf.rEsc(reader["TRANSPORT"].ToString()),
                        dhara = Myf.rEsc(reader["dhara"].ToString()),
                        PCK = Myf.rEsc(reader["PACKING"].ToString()),
                        CTNM = Myf.rEsc(reader["CONTACT"].ToString()),
                        ST = Myf.rEsc(reader["STATION"].ToString()),
                        PNO = Myf.rEsc(reader["PINNO"].ToString()),
                        BAC = Myf.rEsc(reader["bank_acno"].ToString()),
                        BNM = Myf.rEsc(reader["bank_name"].ToString()),
                        BCD = Myf.rEsc(reader["bank_code"].ToString()),
                        PTGD = Myf.rEsc(reader["PARTY_GRADE"].ToString()),
                        GST = Myf.rEsc(reader["gstin"].ToString()),
                        DST = Myf.rEsc(reader["distance"].ToString()),
                        GP = Myf.rEsc(reader["GCODE"].ToString()),
                        M = Myf.rEsc(reader["market"].ToString()),
                        CRD = Myf.rEsc(reader["crdays"].ToString()),
                    };
                    updateRoot.Add(client);
                }

                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "MST.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, updateRoot);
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
        /// One account entry. UID is the only non-string property, so it serializes as a JSON
        /// number, while every other value is text.
        /// </summary>
        public class Root
        {
            public string value { get; set; }
            public string label { get; set; }
            public int UID { get; set; }
            public string partyname { get; set; }
            public string city { get; set; }
            public string broker { get; set; }
            public string ATYPE { get; set; }
            public string AD1 { get; set; }
            public string AD2 { get; set; }
            public string ST1 { get; set; }
            public string PH1 { get; set; }
            public string PH2 { get; set; }
            public string FX1 { get; set; }
            public string EML { get; set; }
            public string MO { get; set; }
            public string GCODE { get; set; }
            public string TRSPT { get; set; }
            public string dhara { get; set; }
            public string PCK { get; set; }
            public string CTNM { get; set; }
            public string ST { get; set; }
            public string PNO { get; set; }
            public string BAC { get; set; }
            public string BNM { get; set; }
            public string BCD { get; set; }
            public string PTGD { get; set; }
            public string GST { get; set; }
            public string DST { get; set; }
            public string GP { get; set; }
            public string M { get; set; }
            public string CRD { get; set; }
        }
    }
}
