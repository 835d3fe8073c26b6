/*
 * Rebuilds a chain of SQL Server views that compute outstanding bill and unadjusted payment
 * balances. reset drops the views and then calls start, which recreates them in dependency order.
 * OUTSTANDING1 joins bills to series, party, company and account-type data, and OUTSTANDING2
 * through OUTSTANDING4 each select from the one before. OUT_FAS_RECDET totals adjustments, OUT_FAS
 * joins those totals onto payment vouchers, and OUT_FAS1 filters OUT_FAS. Each statement runs
 * through Myf.dataFromConnStringQry.
 */
using sync.SOLVAVIA;
using sync;
using System;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;

namespace sync.SOLVAVIA
{
    class SOLVAVIA_SQL_QryAdd
    {
        public static void reset()
        {
            deleteView("OUT_FAS");
            deleteView("OUT_FAS_RECDET");
            deleteView("OUT_FAS1");
            deleteView("OUTSTANDING1");
            deleteView("OUTSTANDING2");
            deleteView("OUTSTANDING3");
            deleteView("OUTSTANDING4");
            // start issues plain CREATE VIEW statements, which fail when a view of that name
            // already exists, so the drops must come first.
            start();
        }
        public static void deleteView(string qryName)
        {
            OdbcConnection conn = Myf.getSqlConnection();
            string qry;

            // The name is escaped two ways: doubled single quotes keep it inside the string
            // literal compared against sys.views, and doubled closing brackets keep it inside the
            // bracketed DROP VIEW identifier. For example, O'X is sent as 'O''X'.
            string literalName = (qryName ?? "").Replace("'", "''");
            string identName = (qryName ?? "").Replace("]", "]]");
            // The exists check turns the drop into a no-op when the view is absent, so reset also
            // works on a database that has none of these views.
            qry = $"if exists(select 1 from sys.views where name='{literalName}' and type='v') drop view [{identName}]";
            Myf.dataFromConnStringQry(qry, conn);
        }
        /// <summary>
        /// CREATE VIEW must be the first statement of its batch, so each view is sent separately. A
        /// view also needs every view it selects from to exist already, which fixes the order
        /// below.
        /// </summary>
        public static void start()
        {
            OdbcConnection conn = Myf.getSqlConnection();
            string qry;

            // ISGR is -1 for return-like documents and 1 otherwise. Return-like means a RETURN
            // series, credit notes on trial side R, debit notes on side L, or XX rows whose
            // FINALAMT sign opposes the trial side. For example, an XX row on side L with FINALAMT
            // 500 gets -1, and with FINALAMT -500 it gets 1. Inner joins drop bills that lack a
            // matching series, party, company or account type.
            qry = @"
CREATE VIEW [dbo].[OUTSTANDING1]
AS
SELECT dbo.BILLS.grossamt AS taxable_value, dbo.BILLS.haste, dbo.BILLS.paid, dbo.ATYPE.ATYPE, dbo.COMPMST.SHORTNAME, dbo.BILLS.BILL, dbo.BILLS.BCODE AS BROKER, dbo.BILLS.DATE, dbo.ATYPE.TRIALside, dbo.SERIES.SERIES AS BILLTYPE, dbo.BILLS.code, 
             dbo.BILLS.BILLAMT, dbo.BILLS.TOTPCS, dbo.BILLS.TOTMTS, dbo.BILLS.claims, dbo.BILLS.DISPUTE, dbo.BILLS.DISPUTEAMT, dbo.BILLS.DISPUTERMK, B.CITY1 AS CITY, B.PARTY_GRADE, dbo.BILLS.RMK, dbo.BILLS.TDSAMT, dbo.SERIES.DOC_TYPE, dbo.SERIES.BILLATYPE, 
             dbo.BILLS.CNO, dbo.BILLS.TYPE, dbo.BILLS.VNO, dbo.BILLS.finalamt, dbo.BILLS.REC_AMT, dbo.BILLS.LESSADD1qty, dbo.BILLS.LESSADD2qty, dbo.BILLS.LESSADD3qty, dbo.BILLS.LESSADD1RMK, dbo.BILLS.LESSADD2RMK, dbo.BILLS.LESSADD3RMK, 
             dbo.BILLS.LESSADD1RATE, dbo.BILLS.LESSADD2RATE, dbo.BILLS.LESSADD3RATE, dbo.BILLS.LESSADD1AMT, dbo.BILLS.LESSADD2AMT, dbo.BILLS.LESSADD3AMT, ISNULL(dbo.BILLS.VATAMT, 0) + ISNULL(dbo.BILLS.ADD_VATAMT, 0) AS GSTAMT, 
             CASE WHEN SERIES.SERIES LIKE '%RETURN%' OR
             (SERIES LIKE 'CR%NOTE%' AND ATYPE.TRIALSIDE = 'R') OR
             (SERIES LIKE 'D%NOTE%' AND ATYPE.TRIALSIDE = 'L') OR
             ([TYPE] = 'XX' AND ATYPE.TRIALSIDE = 'L' AND FINALAMT > 0) OR
             ([TYPE] = 'XX' AND ATYPE.TRIALSIDE = 'R' AND FINALAMT < 0) THEN - 1 ELSE 1 END AS ISGR
FROM   dbo.BILLS INNER JOIN
             dbo.SERIES ON dbo.BILLS.TYPE = dbo.SERIES.SERIESCODE INNER JOIN
             dbo.MASTER AS B ON dbo.BILLS.code = B.code INNER JOIN
             dbo.COMPMST ON dbo.BILLS.CNO = dbo.COMPMST.CNO INNER JOIN
             dbo.ATYPE ON B.ATYPE = dbo.ATYPE.ATYPE LEFT OUTER JOIN
             dbo.ACGROUP ON B.GCODE = dbo.ACGROUP.gcode LEFT OUTER JOIN
             dbo.MASTER ON dbo.BILLS.BCODE = dbo.MASTER.code";
            Myf.dataFromConnStringQry(qry, conn);

            // For rows that are not XX, ISGR sets the sign: ACTFINALAMT is ±ABS(FINALAMT) and
            // ACTREC_AMT is ±ABS(REC_AMT). XX rows get ACTFINALAMT 0, and their ACTREC_AMT is
            // FINALAMT on side R and its negation otherwise. For example, a return with FINALAMT
            // 1000 and TDSAMT 10 gives FAMT -1010.
            qry = @"
CREATE VIEW [dbo].[OUTSTANDING2]
AS
SELECT ISGR, CASE WHEN TYPE <> 'XX' THEN CASE WHEN ISGR = - 1 THEN - ABS(FINALAMT) ELSE ABS(FINALAMT) END ELSE 0 END - ISNULL(TDSAMT, 0) AS FAMT, RMK, LESSADD1RMK, LESSADD1RATE, LESSADD2RMK, LESSADD2RATE, LESSADD3RMK, LESSADD3RATE, code, 
             DOC_TYPE, CNO, TYPE, VNO, DATE, BROKER, CITY, BILL, TOTPCS, CASE WHEN ISGR = - 1 THEN - ABS(TOTPCS) ELSE ABS(TOTPCS) END AS ACTTOTPCS, CASE WHEN ISGR = - 1 THEN - ABS(TOTMTS) ELSE ABS(TOTMTS) END AS ACTTOTMTS, SHORTNAME, BILLAMT, claims, ATYPE, 
             paid, haste, taxable_value, GSTAMT, TDSAMT, PARTY_GRADE, CASE WHEN TYPE <> 'XX' THEN CASE WHEN ISGR = - 1 THEN - ABS(REC_AMT) ELSE ABS(REC_AMT) END ELSE CASE WHEN TRIALSIDE = 'R' THEN FINALAMT ELSE - FINALAMT END END AS ACTREC_AMT, 
             CASE WHEN TYPE <> 'XX' THEN CASE WHEN ISGR = - 1 THEN - ABS(FINALAMT) ELSE ABS(FINALAMT) END ELSE 0 END AS ACTFINALAMT
FROM   dbo.OUTSTANDING1";
            Myf.dataFromConnStringQry(qry, conn);

            // PENDAMT is ACTFINALAMT - ACTREC_AMT - TDSAMT - claims, with a null TDSAMT counted as
            // 0. For example, 1000 - 400 - 10 - 50 = 540. A null claims value makes PENDAMT null.
            qry = @"
CREATE VIEW [dbo].[OUTSTANDING3]
AS
SELECT ISGR, ACTFINALAMT - ACTREC_AMT - ISNULL(TDSAMT, 0) - claims AS PENDAMT, FAMT, RMK, LESSADD1RMK, LESSADD1RATE, LESSADD2RMK, LESSADD2RATE, LESSADD3RMK, LESSADD3RATE, code, DOC_TYPE, CNO, TYPE, VNO, DATE, BROKER, CITY, BILL, TOTPCS, 
             ACTTOTPCS, ACTTOTMTS, SHORTNAME, BILLAMT, claims, ATYPE, paid, haste, taxable_value, GSTAMT, TDSAMT, PARTY_GRADE, ACTREC_AMT, ACTFINALAMT
FROM   dbo.OUTSTANDING2
";
            Myf.dataFromConnStringQry(qry, conn);


            // ACTCLAIMS is 0 unless TYPE is not XX and PAID is 'N'. In that case ISGR chooses
            // between CLAIMS and PENDAMT. ISGR itself is not passed on in this view's columns.
            qry = @"
CREATE VIEW [dbo].[OUTSTANDING4]
AS
SELECT CASE WHEN TYPE <> 'XX' AND PAID = 'N' THEN CASE WHEN OUTSTANDING3.ISGR = 0 THEN CLAIMS ELSE PENDAMT END ELSE 0 END AS ACTCLAIMS, PENDAMT, FAMT, RMK, LESSADD1RMK, LESSADD1RATE, LESSADD2RMK, LESSADD2RATE, LESSADD3RMK, LESSADD3RATE, 
             code, DOC_TYPE, CNO, TYPE, VNO, DATE, BROKER, CITY, BILL, TOTPCS, ACTTOTPCS, ACTTOTMTS, SHORTNAME, BILLAMT, claims, ATYPE, paid, haste, taxable_value, GSTAMT, TDSAMT, PARTY_GRADE, ACTREC_AMT, ACTFINALAMT
FROM   dbo.OUTSTANDING3
";
            Myf.dataFromConnStringQry(qry, conn);

            // Sums ACTAMT per CNO, RECTYPE and RECVNO, so that OUT_FAS joins at most one adjusted
            // total per payment voucher.
            qry = @"

CREATE VIEW [dbo].[OUT_FAS_RECDET]
AS
SELECT CNO, RECTYPE, RECVNO, ISNULL(SUM(ACTAMT), 0) AS ADJUSTAMT
FROM   dbo.RECPAY
GROUP BY CNO, RECTYPE, RECVNO
";
            Myf.dataFromConnStringQry(qry, conn);


            // Gives each FAS voucher the row shape of the outstanding views, with bill fields set
            // to 0. ACTREC_AMT is DRAMT + CRAMT - CASHRET - ADJUSTAMT, with nulls counted as 0. It
            // is positive for a credit on ATYPE 1 or 25, or a debit on ATYPE 2, 14, 15 or a
            // CREDIT% type, and negative otherwise. For example, CRAMT 500, CASHRET 50 and
            // ADJUSTAMT 100 on ATYPE 1 give 350. TYPE puts ZS, ZJ or ZP in front of FAS.TYPE,
            // depending on ATYPE.
            qry = @"

CREATE VIEW [dbo].[OUT_FAS]
AS
SELECT dbo.ACGROUP.gcode, '' AS DOC_TYPE, '' AS BILLATYPE, 0 AS ACTCLAIMS, B.code, dbo.FAS.CNO, dbo.FAS.VNO, 0 AS ACTFINALAMT, dbo.FAS.DATE, 0 AS ACTTOTPCS, 0 AS ACTTOTMTS, dbo.COMPMST.SHORTNAME, 'N' AS PAID, 'PART PAYMENTS' AS SERIES, 
             dbo.MASTER.NAME AS BROKER, B.ATYPE, NULL AS HASTE, 0 AS BILLAMT, 0 AS TOTPCS, 0 AS claims, B.CITY1 AS CITY, dbo.FAS.RMK, 0 AS ISGR, NULL AS ACTBILLAMT, 'UNADJ PAYMENT' AS ACCODE, B.PARTY_GRADE, 0 AS taxable_value, 0 AS GSTAMT, 
             CASE WHEN ((B.ATYPE = 1 OR
             B.ATYPE = 25) AND FAS.CRAMT > 0) OR
             ((B.ATYPE = 2 OR
             B.ATYPE = 14 OR
             B.ATYPE = 15 OR
             ATYPE.NAME LIKE 'CREDIT%') AND FAS.DRAMT > 0) THEN FAS.DRAMT + FAS.CRAMT - IsNull(CASHRET, 0) - IsNull(ADJUSTAMT, 0) ELSE - (FAS.DRAMT + FAS.CRAMT - IsNull(CASHRET, 0) - IsNull(ADJUSTAMT, 0)) END AS ACTREC_AMT, CASE WHEN B.ATYPE <> 1 AND 
             B.ATYPE <> 25 THEN CASE WHEN B.ATYPE = 14 THEN 'ZJ' + FAS.TYPE ELSE 'ZP' + FAS.TYPE END ELSE 'ZS' + FAS.TYPE END AS TYPE, CASE WHEN FAS.TYPE LIKE 'B%' THEN 'CHQ' + FAS.DOCNO ELSE 'V NO ' + CONVERT(VARCHAR(12), FAS.VNO, 101) END AS BILL, 
             dbo.FAS.CRAMT, dbo.FAS.DRAMT, dbo.FAS.OTHERDATE, dbo.FAS.CASHRET, dbo.OUT_FAS_RECDET.ADJUSTAMT, dbo.FAS.TALLY
FROM   dbo.MASTER RIGHT OUTER JOIN
             dbo.MASTER AS B INNER JOIN
             dbo.ATYPE ON B.ATYPE = dbo.ATYPE.ATYPE INNER JOIN
             dbo.COMPMST INNER JOIN
             dbo.FAS ON dbo.COMPMST.CNO = dbo.FAS.CNO ON B.code = dbo.FAS.code LEFT OUTER JOIN
             dbo.OUT_FAS_RECDET ON dbo.FAS.CNO = dbo.OUT_FAS_RECDET.CNO AND dbo.FAS.TYPE = dbo.OUT_FAS_RECDET.RECTYPE AND dbo.FAS.VNO = dbo.OUT_FAS_RECDET.RECVNO LEFT OUTER JOIN
             dbo.ACGROUP ON B.GCODE = dbo.ACGROUP.gcode ON dbo.MASTER.code = B.ADATIYA
";
            Myf.dataFromConnStringQry(qry, conn);

            // Keeps unpaid rows with TALLY 0 whose ATYPE is below 3, equal to 25 or above 11, and
            // whose total less CASHRET differs from ADJUSTAMT. PENDAMT is the negation of
            // ACTREC_AMT.
            qry = @"

CREATE VIEW [dbo].[OUT_FAS1]
AS
SELECT TALLY, CRAMT, DRAMT, - ACTREC_AMT AS PENDAMT, gcode, DOC_TYPE, BILLATYPE, ACTCLAIMS, code, CNO, VNO, ACTFINALAMT, DATE, ACTTOTPCS, ACTTOTMTS, SHORTNAME, PAID, SERIES, BROKER, ATYPE, HASTE, BILLAMT, TOTPCS, claims, CITY, RMK, ISGR, 
             ACTBILLAMT, ACCODE, PARTY_GRADE, taxable_value, GSTAMT, ACTREC_AMT, TYPE, BILL
FROM   dbo.OUT_FAS
WHERE (PAID = 'N') AND (ATYPE < 3 OR
             ATYPE = 25 OR
             ATYPE > 11) AND (CRAMT + DRAMT - ISNULL(CASHRET, 0) <> ISNULL(ADJUSTAMT, 0)) AND (TYPE LIKE 'B%' OR
             TYPE LIKE 'C%' OR
             TYPE = 'J2') AND (TALLY = 0)
";
            Myf.dataFromConnStringQry(qry, conn);




        }


    }
}
