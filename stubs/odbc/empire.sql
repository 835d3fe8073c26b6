-- databases: empire EMP2526 EMP2425
-- Stands in for an EMPIRE company database (MS Access tables and saved queries, or its SQL Server
-- twin EMP<year>) for the EMPIRE trading and agency extractors: the tables and columns their
-- built-in queries read, and the saved queries they name as views holding the columns read.
CREATE TABLE compmst (cno int, firm varchar(60), name varchar(60), address1 varchar(60), address2 varchar(60),
  address3 varchar(60), address4 varchar(60), city1 varchar(40), state1 varchar(40), phone1 varchar(20),
  phone2 varchar(20), phone3 varchar(20), phone4 varchar(20), mobile varchar(20), fax1 varchar(20),
  email varchar(60), cogrp varchar(20), shortname varchar(20), direct varchar(60), panno varchar(20),
  ward varchar(20), otherrmk varchar(60), company_gstin varchar(20), cpinno varchar(10));
INSERT INTO compmst VALUES (1, 'SAMPLE TEXTILES', 'SAMPLE TEXTILES PVT LTD', '12 RING ROAD', 'TEXTILE MARKET', '', '',
  'SURAT', 'GUJARAT', '0261-2345678', '', '', '', '9876500001', '', 'office@sample.test', 'A', 'STX', 'R SHAH',
  'ABCDE1234F', 'W1', 'Head "office"', '24ABCDE1234F1Z5', '395002');

CREATE TABLE atype (atype int, name varchar(40), trialside varchar(1));
INSERT INTO atype VALUES (1, 'SUNDRY DEBTORS', 'R'), (2, 'SUNDRY CREDITORS', 'L'), (3, 'BROKERS', 'L');

CREATE TABLE acgroup (gcode varchar(10), name varchar(40), mobile varchar(20), commission float8, flash_rmk varchar(60),
  atype int, dhara varchar(10), city1 varchar(40), adatiya varchar(10));
INSERT INTO acgroup VALUES ('G1', 'SURAT GROUP', '9876500011', 1, 'Pay on time', 1, '30', 'SURAT', 'B01'),
  ('G2', 'MUMBAI GROUP', '9876500012', 2, '', 1, '45', 'MUMBAI', 'B01');

CREATE TABLE master (code varchar(10), name varchar(60), city1 varchar(40), adatiya varchar(10), atype int,
  address1 varchar(60), address2 varchar(60), state1 varchar(40), phone1 varchar(20), phone2 varchar(20),
  fax1 varchar(20), email varchar(60), mobile varchar(20), gcode varchar(10), transport varchar(40),
  packing varchar(20), contact varchar(40), station varchar(40), pinno varchar(10), bank_acno varchar(20),
  bank_name varchar(40), bank_code varchar(20), party_grade varchar(5), gstin varchar(20), distance int,
  market varchar(40), crdays int, dhara varchar(10));
INSERT INTO master VALUES
  ('P01', 'ASHA FABRICS', 'SURAT', 'B01', 1, '5 MAIN ROAD', 'RING ROAD', 'GUJARAT', '0261-1111111', '', '', 'asha@sample.test',
   '9876511111', 'G1', 'VRL', 'BALES', 'ASHA', 'SURAT', '395003', '1111', 'SBI', 'SBIN0001', 'A', '24AAAAA1111A1Z1', 5, 'RING ROAD', 30, '30'),
  ('P02', 'BHARAT SAREES', 'MUMBAI', 'B01', 1, '8 KALBADEVI', '', 'MAHARASHTRA', '022-2222222', '', '', 'bharat@sample.test',
   '9876522222', 'G2', 'TCI', 'BALES', 'BHARAT', 'MUMBAI', '400002', '2222', 'HDFC', 'HDFC0002', 'B', '27BBBBB2222B1Z2', 280, 'KALBADEVI', 45, '45'),
  ('P03', 'CHETAN MILLS', 'SURAT', '', 2, 'GIDC PANDESARA', '', 'GUJARAT', '', '', '', '', '9876533333', 'G1', '', '', '', 'SURAT', '394221',
   '', '', '', 'A', '24CCCCC3333C1Z3', 8, 'PANDESARA', 60, ''),
  ('B01', 'DINESH BROKER', 'SURAT', '', 3, '', '', 'GUJARAT', '', '', '', '', '9876544444', '', '', '', '', 'SURAT', '', '', '', '', '', '', 0, '', 0, '');

CREATE TABLE series (seriescode varchar(5), series varchar(40), doc_type varchar(10), accode varchar(40), outtype varchar(10),
  stock_effect varchar(5), stocktype varchar(10), billatype varchar(5));
INSERT INTO series VALUES ('S1', 'SALES', 'os', 'SALES A/C', '', 'Y', 'FINISH', '1'), ('P1', 'PURCHASE', 'zp', 'PURCHASE A/C', '', 'Y', 'GREY', '2'),
  ('D1', 'DESP JOB', 'desp', 'JOB A/C', 'JOB', '', '', '2'), ('R1', 'JOB RECEIVE', 'rec', 'JOB A/C', '', '', '', '2'),
  ('B1', 'BANK RECEIPT', 'rec', 'BANK A/C', '', '', '', '1'), ('C1', 'CREDIT NOTE', 'cn', 'SALES A/C', '', '', '', '1');

CREATE TABLE bills (cno int, type varchar(5), vno int, code varchar(10), ccode varchar(10), bcode varchar(10), bill varchar(20),
  date date, rate float8, othervno int, otherbill varchar(20), letterno varchar(20), letterdate date, adat varchar(20), paydays int,
  challan varchar(20), rrno varchar(20), rrdate date, weight float8, freight float8, caseno varchar(20), place varchar(40),
  transport varchar(40), billamt float8, totmts float8, totpcs float8, counter varchar(10), checker varchar(10), rec_amt float8,
  discount float8, oth_less float8, other_less float8, rd_amt float8, claims float8, swts_amt float8, ddcomm float8, add_amt float8,
  addamt1 float8, addamt2 float8, part varchar(5), wt_less float8, wt_lessrate float8, wt_lessamt float8, finalamt float8,
  paid varchar(1), rmk varchar(60), gracedays int, frompur varchar(5), selected varchar(5), grossamt float8, billdis float8,
  tally int, creator varchar(20), createtime timestamp, updater varchar(20), updatetime timestamp, sentfrom varchar(20),
  parcels int, paychq varchar(20), paydate date, foldamt float8, add_oth2 float8, orderno int, haste varchar(20),
  wt_lessbase float8, tdsrate float8, tdsamt float8, qual varchar(20), avg_wt float8, discamt float8,
  lessadd1qty float8, lessadd2qty float8, lessadd3qty float8, lessadd1rmk varchar(20), lessadd2rmk varchar(20), lessadd3rmk varchar(20),
  lessadd1rate float8, lessadd2rate float8, lessadd3rate float8, lessadd1amt float8, lessadd2amt float8, lessadd3amt float8,
  jvtype varchar(5), jvno int, tdsdate date, screenseries varchar(10), othertype varchar(5), dispute varchar(1), disputeamt float8,
  disputermk varchar(40), greycut float8, ledgerrmk varchar(40), commper float8, commamt float8, commdate date, commvno int,
  vatrate float8, vatamt float8, new_yr_rec_amt float8, add_vatrate float8, add_vatamt float8, rd_rate float8, pur_type2 varchar(10),
  grade_type varchar(10), case_open_date date, rate_type varchar(10), godown_name varchar(20), gp_date date, gp_person varchar(20),
  gp_no varchar(20), partysrno int, grpend_amt float8, rd_amt_est float8, add_rate float8, comm_less_rate float8, comm_less_amt float8,
  scheme_rate float8, scheme_amt float8, ack_date date, bills_hsn_code varchar(10), state_code varchar(5), tds_code varchar(10),
  ewb_no varchar(20), vehicle_no varchar(20), recondate_2a date, month_3b varchar(10), add_ins_rate float8, add_ins_amt float8);
INSERT INTO bills (cno, type, vno, code, ccode, bcode, bill, date, challan, place, transport, haste, grossamt, vatrate, vatamt,
  add_vatrate, add_vatamt, billamt, finalamt, rec_amt, tdsamt, totpcs, totmts, paid, rmk, lessadd1rate, lessadd1amt, claims, discount,
  billdis, oth_less, add_amt, add_oth2, paydate, state_code, screenseries) VALUES
  (1, 'S1', 1, 'P01', 'P03', 'B01', 'S/1', '2025-04-10', 'CH1', 'SURAT', 'VRL', 'H1', 10000, 2.5, 250, 2.5, 250, 10500, 10500, 5000, 10, 20, 110, 'N', 'first "bill"', 0, 0, 0, 0, 0, 0, 0, 0, NULL, '24', 'S'),
  (1, 'S1', 2, 'P02', 'P03', 'B01', 'S/2', '2025-04-15', 'CH2', 'MUMBAI', 'TCI', 'H2', 20000, 2.5, 500, 2.5, 500, 21000, 21000, 3000, 20, 40, 220, 'N', '', 1, 200, 0, 0, 0, 0, 0, 0, NULL, '27', 'S'),
  (1, 'S1', 3, 'P01', 'P03', 'B01', 'S/3', '2025-05-12', 'CH3', 'SURAT', 'VRL', 'H1', 5000, 2.5, 125, 2.5, 125, 5250, 5250, 0, 5, 10, 55, 'N', '', 0, 0, 0, 0, 0, 0, 0, 0, NULL, '24', 'S'),
  (1, 'S1', 4, 'P02', 'P03', 'B01', 'S/4', '2025-05-20', 'CH4', 'MUMBAI', 'TCI', 'H2', 8000, 2.5, 200, 2.5, 200, 8400, 8400, 0, 8, 16, 88, 'N', '', 0, 0, 100, 0, 0, 0, 0, 0, NULL, '27', 'S'),
  (1, 'P1', 1, 'P03', '', 'B01', 'MILL/7', '2025-04-05', '', 'SURAT', '', '', 30000, 2.5, 750, 2.5, 750, 31500, 31500, 0, 30, 60, 330, 'N', '', 0, 0, 0, 0, 0, 0, 0, 0, '2025-06-05', '24', 'P'),
  (1, 'D1', 1, 'P03', '', '', 'JOB/1', '2025-04-20', 'DC1', 'SURAT', '', '', 0, 0, 0, 0, 0, 0, 0, 0, 0, 20, 110, 'N', 'to dyeing', 0, 0, 0, 0, 0, 0, 0, 0, NULL, '24', 'D'),
  (1, 'R1', 1, 'P03', '', '', 'JOBR/1', '2025-05-06', 'RC1', 'SURAT', '', '', 0, 0, 0, 0, 0, 0, 0, 0, 0, 10, 55, 'N', 'dyed back', 0, 0, 0, 0, 0, 0, 0, 0, NULL, '24', 'R'),
  (1, 'C1', 1, 'P02', '', 'B01', 'CN/1', '2025-05-28', '', 'MUMBAI', '', 'H2', 1000, 2.5, 25, 2.5, 25, 1050, 1050, 0, 0, 0, 0, 'N', 'rate diff', 0, 0, 50, 0, 0, 0, 10, 5, NULL, '27', 'C');

CREATE TABLE billdet (cno int, type varchar(5), vno int, srno int, pack varchar(10), qual varchar(20), rate float8, mts float8,
  cut float8, pcs float8, unit varchar(5), amt float8, details varchar(60), lessfold float8, discamt float8, disc_rate float8,
  category varchar(20), basequal varchar(20), altqual varchar(20), detvatrate float8, detvatamt float8, hsn_code varchar(10),
  checkpcs float8, orderno int, ordtype varchar(5), ordcno int, ordsrno int, sec_pcs1 float8, sec_pcs2 float8, lost_pcs float8,
  stage_bill varchar(20), stage_cno int, stage_type varchar(5), stage_vno int, stage_srno int);
INSERT INTO billdet (cno, type, vno, srno, pack, qual, rate, mts, cut, pcs, unit, amt, details, lessfold, category, hsn_code, checkpcs,
  orderno, ordtype, ordcno, ordsrno, stage_cno, stage_type, stage_vno, stage_srno, sec_pcs1, sec_pcs2, lost_pcs) VALUES
  (1, 'S1', 1, 1, 'B1', 'Q1', 100, 55, 5.5, 10, 'MTS', 5500, 'SILK SAREE', 0, 'SAREE', '5407', 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (1, 'S1', 1, 2, 'B1', 'Q2', 100, 55, 5.5, 10, 'MTS', 4500, 'COTTON', 0, 'DRESS', '5208', 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (1, 'S1', 2, 1, 'B2', 'Q1', 100, 220, 5.5, 40, 'MTS', 20000, 'SILK SAREE', 0, 'SAREE', '5407', 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (1, 'S1', 3, 1, 'B3', 'Q2', 100, 55, 5.5, 10, 'MTS', 5000, 'COTTON', 0, 'DRESS', '5208', 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (1, 'S1', 4, 1, 'B4', 'Q1', 100, 88, 5.5, 16, 'MTS', 8000, 'SILK SAREE', 0, 'SAREE', '5407', 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (1, 'P1', 1, 1, '', 'Q1', 90, 330, 5.5, 60, 'MTS', 30000, 'GREY', 0, 'SAREE', '5407', 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (1, 'D1', 1, 1, '', 'Q1', 0, 110, 5.5, 20, 'MTS', 0, 'FOR DYEING', 0, 'SAREE', '5407', 20, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (1, 'R1', 1, 1, '', 'Q1', 0, 55, 5.5, 10, 'MTS', 0, 'DYED BACK', 0, 'SAREE', '5407', 10, 1, 'D1', 1, 1, 1, 'D1', 1, 1, 1, 0, 0);

CREATE TABLE fas (cno int, type varchar(5), vno int, srno int, code varchar(10), date date, cramt float8, dramt float8, rmk varchar(60),
  billtype varchar(5), billno varchar(20), docno varchar(20), otherrmk varchar(60), refcode varchar(10), recondate date,
  otherdate date, cashret float8, tally int, recrmk varchar(60), recdate date, commission float8, commamt float8, cashamt float8,
  tdsamt float8, chqamt float8, diffamt float8, ledgerdiff float8, chqno varchar(20));
INSERT INTO fas (cno, type, vno, srno, code, date, cramt, dramt, rmk, billtype, billno, docno, otherrmk, refcode, recondate, tally, commission, commamt) VALUES
  (1, 'S1', 1, 1, 'P01', '2025-04-10', 0, 10500, 'SALES', 'S1', 'S/1', '', '', '', NULL, 0, 0, 0),
  (1, 'S1', 2, 1, 'P02', '2025-04-15', 0, 21000, 'SALES', 'S1', 'S/2', '', '', '', NULL, 0, 0, 0),
  (1, 'S1', 3, 1, 'P01', '2025-05-12', 0, 5250, 'SALES', 'S1', 'S/3', '', '', '', NULL, 0, 0, 0),
  (1, 'S1', 4, 1, 'P02', '2025-05-20', 0, 8400, 'SALES', 'S1', 'S/4', '', '', '', NULL, 0, 0, 0),
  (1, 'B1', 1, 1, 'P01', '2025-05-02', 5000, 0, 'CHQ 101', 'S1', 'S/1', '101', 'part', 'P03', '2025-05-03', 0, 2, 100),
  (1, 'B1', 1, 2, 'P01', '2025-05-02', 5000, 0, 'CHQ 101', 'S1', 'S/1', '101', '', 'P03', NULL, 0, 0, 0),
  (1, 'B1', 2, 1, 'P02', '2025-05-25', 3000, 0, 'CHQ 202', 'S1', 'S/2', '202', '', 'P03', NULL, 0, 2, 60),
  (1, 'B1', 2, 2, 'P02', '2025-05-25', 3000, 0, 'CHQ 202', 'S1', 'S/2', '202', '', 'P03', NULL, 0, 0, 0);

CREATE TABLE recpay (cno int, rectype varchar(5), recvno int, srno int, billtype varchar(5), billvno int, amt float8, actamt float8);
INSERT INTO recpay VALUES (1, 'B1', 1, 2, 'S1', 1, 5000, 5000), (1, 'B1', 2, 2, 'S1', 2, 3000, 3000), (1, 'B1', 3, 1, 'C1', 1, 1050, 1050);

CREATE TABLE chaltrn (cardno varchar(10), takasrno int, dmts float8, rmts float8, taka_wt float8);
INSERT INTO chaltrn VALUES ('C1', 1, 110, 108.5, 12.5), ('C1', 2, 105, 104, 12), ('C2', 1, 98, 97, 11.5), ('C2', 2, 100, 99.5, 11.8);

CREATE TABLE haste (haste varchar(20), place varchar(40), transport varchar(40), adatiya varchar(10));
INSERT INTO haste VALUES ('H1', 'SURAT', 'VRL', 'B01'), ('H2', 'MUMBAI', 'TCI', 'B01');

CREATE TABLE qual (qcode varchar(20), category varchar(20), clothtype varchar(20), mainscreen varchar(20));
INSERT INTO qual VALUES ('Q1', 'SAREE', 'SILK', 'SILK 60'), ('Q2', 'DRESS', 'COTTON', 'COTTON 40');

CREATE TABLE desstock (screen varchar(20), cno int, date date, mill varchar(10), opstockf float8);
INSERT INTO desstock VALUES ('Q1', 1, '2025-04-01', 'P03', 50), ('Q2', 1, '2025-04-01', 'P03', 30);

CREATE TABLE tmilldes (code varchar(10), cno int, type varchar(5), paid varchar(1), part varchar(5), vno int, cardno varchar(10),
  actdespno varchar(10), ddate date, shortname varchar(20), quality varchar(20), amount float8, broker varchar(10), weaver varchar(40),
  purrate float8, wmts float8, wpcs float8, lot varchar(10), actrpcs float8, actrmts float8, shortage float8, shortmts float8,
  balpcs float8, actpendmts float8, finalamt float8, vatamt float8, add_vatamt float8, design varchar(20), millrate float8);
INSERT INTO tmilldes VALUES
  ('P03', 1, 'M1', 'N', '', 1, 'C1', 'D1', '2025-04-20', 'STX', 'Q1', 9000, 'B01', 'RAM WEAVERS', 90, 110, 20, 'L1', 18, 99, 2, 11, 2, 11, 9450, 225, 225, 'D-101', 8),
  ('P03', 1, 'M1', 'N', '', 2, 'C2', 'D2', '2025-05-18', 'STX', 'Q2', 4000, 'B01', 'RAM WEAVERS', 80, 50, 10, 'L2', 10, 50, 0, 0, 0, 0, 4200, 100, 100, 'D-102', 7);

CREATE VIEW tds_qry_uniq AS SELECT b.cno, b.type, b.vno, b.date AS crdate, m.name AS acname, b.grossamt AS tdsgross, b.tdsamt
  FROM bills b JOIN master m ON m.code = b.code WHERE b.tdsamt <> 0;
CREATE VIEW qbillrec AS SELECT b.grossamt, b.type, r.amt, b.rrno, r.actamt AS actualamt, b.vatamt, b.add_vatamt, b.tdsamt, b.billamt,
  b.finalamt, s.doc_type, r.rectype, r.recvno, b.cno, b.vno, b.bill, b.date, b.lessadd1rate, b.lessadd1amt, b.claims, b.discount,
  b.billdis, b.oth_less, b.add_amt, b.add_oth2, b.finalamt - b.rec_amt AS pendamt
  FROM bills b JOIN recpay r ON r.cno = b.cno AND r.billtype = b.type AND r.billvno = b.vno JOIN series s ON s.seriescode = b.type;
CREATE VIEW tbilldet AS SELECT d.qual AS qcode, b.cno, b.type, b.vno, b.date, b.bill, c.shortname, m.atype, b.code, b.haste AS act_haste,
  b.paid, d.pcs AS actpcs, d.mts AS actmts, d.amt AS actamt, d.pack, d.rate, d.cut, d.unit, b.bcode AS broker, s.series, d.details, d.lessfold,
  b.billamt
  FROM bills b JOIN billdet d ON d.cno = b.cno AND d.type = b.type AND d.vno = b.vno JOIN series s ON s.seriescode = b.type
  JOIN compmst c ON c.cno = b.cno JOIN master m ON m.code = b.code;
-- The saved queries AddNewQueryTR_access writes into the front-end MDB.
CREATE VIEW qwd_entry AS SELECT b.screenseries, d.cno, d.type, d.vno, b.rmk, d.srno, d.pcs, s.series, b.code, s.outtype, d.qual, d.mts,
  d.checkpcs, b.bill, c.shortname, b.date, b.billamt, b.place, b.transport, b.bcode, b.haste
  FROM compmst c JOIN bills b ON c.cno = b.cno JOIN series s ON b.type = s.seriescode
  JOIN billdet d ON b.vno = d.vno AND b.type = d.type AND b.cno = d.cno
  WHERE s.series LIKE '%DESP%' AND s.outtype <> '' AND s.outtype IS NOT NULL;
CREATE VIEW qwr_entry AS SELECT orderno, ordtype, ordcno, ordsrno, sum(pcs) AS sumofpcs, sum(mts) AS sumofmts, sum(sec_pcs1) AS sumofsec_pcs1,
  sum(sec_pcs2) AS sumofsec_pcs2, sum(lost_pcs) AS sumoflost_pcs FROM billdet GROUP BY orderno, ordtype, ordcno, ordsrno;
CREATE VIEW qwr_sql_entry AS SELECT stage_bill, stage_cno, stage_type, stage_vno, stage_srno, sum(pcs) AS sumofpcs, sum(mts) AS sumofmts,
  sum(sec_pcs1) AS sumofsec_pcs1, sum(sec_pcs2) AS sumofsec_pcs2, sum(lost_pcs) AS sumoflost_pcs
  FROM billdet GROUP BY stage_bill, stage_cno, stage_type, stage_vno, stage_srno;
CREATE VIEW qtstock AS SELECT q.category, s.stock_effect, s.stocktype, b.date AS rdate, q.clothtype, d.type, s.series, s.doc_type, q.mainscreen,
  CASE WHEN s.doc_type LIKE '%cn%' OR s.doc_type LIKE '%zp%' OR s.series LIKE '%STOCK%' THEN d.pcs ELSE -d.pcs END
    * CASE WHEN s.series LIKE '%OUT%' THEN -1 ELSE 1 END AS cpcs,
  d.qual AS qualname, b.code AS party, d.cno, d.vno, d.srno, d.pack, d.rate, d.mts, d.cut, d.pcs, d.amt, b.bill
  FROM bills b JOIN series s ON b.type = s.seriescode JOIN billdet d ON b.vno = d.vno AND b.type = d.type AND b.cno = d.cno
  LEFT JOIN qual q ON d.qual = q.qcode
  WHERE s.stocktype <> '' AND (s.doc_type LIKE '%cn%' OR s.doc_type LIKE '%dn%' OR s.doc_type LIKE '%os%' OR s.doc_type LIKE '%zp%' OR s.series LIKE '%stock%')
     OR s.series LIKE '%stock%';
CREATE VIEW qtstock_desstock AS SELECT ds.*, q.clothtype, q.mainscreen, q.category FROM desstock ds LEFT JOIN qual q ON ds.screen = q.qcode;
