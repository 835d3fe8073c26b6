-- Stands in for an ACCOUNTA company's Visual FoxPro DBF tables (database accounta: the FoxPro string
-- names no database, so start the program with PGDATABASE=accounta). One table a DBF file, with the
-- columns the ACCOUNTA_* queries read; rows in party order, since those queries have no ORDER BY.
-- LEDGER and OS_LEDGER have their column "select", which the program's queries name bare (rejected).
CREATE TABLE compmst (code varchar, name varchar, full_name varchar, add1 varchar, add2 varchar, fmcity varchar, add3 varchar,
  add4 varchar, st_code varchar, phone_no varchar, mobile varchar, gstno varchar, fmpincode varchar, muddat date, cap_code varchar,
  f_date date);
INSERT INTO compmst VALUES ('01', 'ACC TRADERS', 'ACCOUNTA TRADERS PVT LTD', '21 STATION ROAD', 'NEAR BUS STAND', 'RAJKOT', '', '',
  '24', '0281-2233445', '9825000001', '24AAACA1111A1Z9', '360001', '2025-05-31', 'AT', '2025-04-01');

CREATE TABLE mst (ptnm varchar, ptcode varchar, city varchar, agent varchar, group_cd varchar, ptadd1 varchar, ptadd2 varchar,
  st_code varchar, phone1 varchar, phone2 varchar, email varchar, wapp varchar, mobile1 varchar, transport varchar, pincode varchar,
  panno varchar, ifsccode varchar, gstno varchar, aadhar varchar, distance numeric(6), under varchar, line_code varchar);
INSERT INTO mst VALUES
('PATEL STORES', 'P001', 'JAMNAGAR', 'A01', 'SD', 'GRAIN MARKET', '', '24', '0288-111111', '', 'patel@example.in', '9825000011',
 '9825000011', 'SHREE ROADLINES', '361001', 'AAAPP1111P', 'SBIN0000111', '24AAAPP1111P1Z1', '', 90, 'DEBTORS', 'L1'),
('SHAH & SONS', 'P002', 'MORBI', 'A01', 'SD', 'MAIN BAZAR', '', '24', '02822-22222', '', 'shah@example.in', '9825000012',
 '9825000012', 'SHREE ROADLINES', '363641', 'AAASS2222S', 'HDFC0000222', '24AAASS2222S1Z2', '', 65, 'DEBTORS', 'L2'),
('GUJARAT OIL MILLS', 'S001', 'GONDAL', '', 'SC', 'GIDC', '', '24', '02825-33333', '', 'gom@example.in', '9825000013',
 '9825000013', '', '360311', 'AAAGG3333G', 'BARB0000333', '24AAAGG3333G1Z3', '', 40, 'CREDITORS', 'L1');

CREATE TABLE bls (comp_code varchar, docu_no numeric(8), docu_dt date, cust_cd varchar, ptnm varchar, cust_nm varchar, city varchar,
  cash_cr varchar, salegstno varchar, taxablevlu numeric(12,2), igst numeric(12,2), cgst numeric(12,2), sgst numeric(12,2),
  lessamt numeric(12,2), nett numeric(12,2), rema_a varchar, sent_to varchar, ewaybillno varchar, eximcode varchar,
  gstbillno varchar, tt varchar);
INSERT INTO bls VALUES
('01', 1, '2025-04-08', 'P001', 'PATEL STORES', 'PATEL STORES', 'JAMNAGAR', 'CR', '24AAAPP1111P1Z1', 20000, 0, 500, 500, 0, 21000,
 'first "lot"', 'JAMNAGAR', 'EWB1001', '', 'GT/1', 'T'),
('01', 3, '2025-05-11', 'P001', 'PATEL STORES', 'PATEL STORES', 'JAMNAGAR', 'CR', '24AAAPP1111P1Z1', 8000, 0, 200, 200, 0, 8400,
 '', 'JAMNAGAR', '', '', 'GT/3', 'T'),
('01', 2, '2025-04-19', 'P002', 'SHAH & SONS', 'SHAH & SONS', 'MORBI', 'CA', '24AAASS2222S1Z2', 10000, 0, 250, 250, 50, 10450,
 '', 'MORBI', '', '', 'GT/2', 'T'),
('01', 4, '2025-05-24', 'P002', 'SHAH & SONS', 'SHAH & SONS', 'MORBI', 'CR', '24AAASS2222S1Z2', 6000, 0, 150, 150, 0, 6300,
 '', 'MORBI', '', '', 'GT/4', 'T');

CREATE TABLE det (comp_code varchar, docu_no numeric(8), itcode varchar, grcode varchar, company varchar, itnm varchar,
  self_no varchar, qty numeric(12,3), rate numeric(12,2), amt numeric(12,2), gstps numeric(5,2), cd numeric(12,2),
  taxablevlu numeric(12,2), igst numeric(12,2), sgst numeric(12,2), cgst numeric(12,2), un varchar, des varchar, than numeric(6));
INSERT INTO det VALUES
('01', 1, 'I01', 'G1', 'GOM', 'GROUNDNUT OIL 15L', 'R1', 10, 1500, 15000, 5, 0, 15000, 0, 375, 375, 'TIN', '', 10),
('01', 1, 'I02', 'G1', 'GOM', 'COTTONSEED OIL 15L', 'R2', 4, 1250, 5000, 5, 0, 5000, 0, 125, 125, 'TIN', '', 4),
('01', 2, 'I02', 'G1', 'GOM', 'COTTONSEED OIL 15L', 'R2', 8, 1250, 10000, 5, 0, 10000, 0, 250, 250, 'TIN', '', 8),
('01', 3, 'I01', 'G1', 'GOM', 'GROUNDNUT OIL 15L', 'R1', 5, 1600, 8000, 5, 0, 8000, 0, 200, 200, 'TIN', '', 5),
('01', 4, 'I02', 'G1', 'GOM', 'COTTONSEED OIL 15L', 'R2', 4, 1500, 6000, 5, 0, 6000, 0, 150, 150, 'TIN', '', 4);

CREATE TABLE qul (itcode varchar, itnm varchar, company varchar, godown2 numeric(12,3), transit2 numeric(12,3), tqty numeric(12,3),
  a numeric(12,2), b numeric(12,2), c numeric(12,2), fix_sl numeric(12,2), unit varchar, fix_pr numeric(12,2), grcode varchar,
  hsncode varchar);
INSERT INTO qul VALUES ('I01', 'GROUNDNUT OIL 15L', 'GOM', 40, 5, 45, 1600, 1550, 1500, 1600, 'TIN', 1400, 'G1', '1508'),
('I02', 'COTTONSEED OIL 15L', 'GOM', 30, 0, 30, 1500, 1450, 1250, 1500, 'TIN', 1150, 'G1', '1512');

CREATE TABLE deb_pst (ptcode varchar, city varchar, dramt numeric(12,2), cramt numeric(12,2), line_code varchar);
INSERT INTO deb_pst VALUES ('P001', 'JAMNAGAR', 21000, 10000, 'L1'), ('P001', 'JAMNAGAR', 8400, 0, 'L1'),
('P002', 'MORBI', 10450, 0, 'L2'), ('P002', 'MORBI', 6300, 3000, 'L2');
CREATE TABLE cre_pst (LIKE deb_pst);
INSERT INTO cre_pst VALUES ('S001', 'GONDAL', 0, 30000, 'L1'), ('S001', 'GONDAL', 12000, 18000, 'L1'),
('S002', 'RAJKOT', 0, 5000, 'L1'), ('S002', 'RAJKOT', 0, 7000, 'L1');

CREATE TABLE ledger (cacode varchar, comp_code varchar, cdate date, chno varchar, cnrr1 varchar, debit numeric(12,2),
  credit numeric(12,2), camt numeric(12,2), "select" varchar, cmark1 varchar, pbillno varchar);
INSERT INTO ledger VALUES
('P001', '01', '2025-04-08', '1', 'SALES BILL 1', 21000, 0, 21000, 'Y', '', 'GT/1'),
('P001', '01', '2025-05-15', 'R7', 'CHEQUE RECEIVED', 0, 10000, 11000, 'Y', 'part', ''),
('P002', '01', '2025-04-19', '2', 'SALES BILL 2', 10450, 0, 10450, 'N', '', 'GT/2'),
('P002', '01', '2025-05-24', '4', 'SALES BILL 4', 6300, 0, 16750, 'N', '', 'GT/4');
CREATE TABLE os_ledger (LIKE ledger);
INSERT INTO os_ledger SELECT * FROM ledger;
