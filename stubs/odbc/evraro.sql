-- Stands in for an EVRARO company's SQL Server database (database evraro, read by the EVRARO trading and
-- agency passes): the tables their queries read and the views the program's T-SQL would make
-- (EVRARO_QryAdd, EVRARO_AG_QryAdd), here in PostgreSQL over this sample's own base tables: t_bill and
-- t_bill_item hold sales (sp_type 1SL), purchase (1PU), process (1JB), job work (1WK) and agency (1AG)
-- bills. Year 2025 (FROM_YEAR_INT = 20 + "2526"[0..2]); company C000 of 2024 is filtered out.
CREATE SCHEMA IF NOT EXISTS dbo;
SET search_path = dbo;

CREATE TABLE j_company (co_path varchar, co_code int, co_short varchar, co_name varchar, from_year varchar, from_year_int int,
  from_date date, co_designation varchar, co_work varchar, co_add_1 varchar, co_add_2 varchar, co_city varchar, co_phone_1 varchar,
  co_phone_2 varchar, co_phone_3 varchar, co_mobile_1 varchar, co_email varchar, co_website varchar, co_pan_no varchar,
  co_pincode varchar, co_nw_gst_no varchar, co_gst_no varchar, co_adhar_no varchar, co_bank_detail varchar);
INSERT INTO j_company VALUES
('C001', 1, 'EVT', 'EVRARO TEXTILES', '2025-2026', 2025, '2025-04-01', 'PROPRIETOR', 'TEXTILE TRADING', '12 RING ROAD', 'TEXTILE MARKET',
 'SURAT', '0261-2345678', '', '', '9876543210', 'info@evraro.example', 'www.evraro.example', 'ABCDE1234F', '395002',
 '24ABCDE1234F1Z5', '24ABCDE1234F1Z5', '', 'BANK OF BARODA A/C 1234'),
('C000', 1, 'EVT', 'EVRARO TEXTILES', '2024-2025', 2024, '2024-04-01', 'PROPRIETOR', 'TEXTILE TRADING', '12 RING ROAD', 'TEXTILE MARKET',
 'SURAT', '0261-2345678', '', '', '9876543210', 'info@evraro.example', 'www.evraro.example', 'ABCDE1234F', '395002',
 '24ABCDE1234F1Z5', '24ABCDE1234F1Z5', '', 'BANK OF BARODA A/C 1234');

CREATE TABLE mst_acg_mast (grac_code int, grac_head varchar, grac_type varchar, primary_cd varchar);
INSERT INTO mst_acg_mast VALUES (10, 'SALES A/C', 'T', 'S'), (11, 'PURCHASE A/C', 'T', 'P'), (12, 'CASH A/C', 'B', 'C'),
(38, 'SUNDRY DEBTORS', 'B', 'D'), (48, 'SUNDRY CREDITORS', 'B', 'C'), (50, 'BROKERS', 'B', 'B');

CREATE TABLE mst_station (co_path varchar, st_code int, st_name varchar);
INSERT INTO mst_station VALUES ('C001', 1, 'SURAT'), ('C001', 2, 'MUMBAI');

CREATE TABLE mst_ac_mast (co_path varchar, ac_code int, ac_name varchar, add_1 varchar, add_2 varchar, grac_code int, book_cd varchar,
  st_code int, br_code int, phone_o varchar, phone_r varchar, mobile varchar, max_lvl numeric(12,2), ac_id int, op_drcr varchar,
  mn_und varchar, nw_gst_no varchar, state_code varchar, head3 varchar, email varchar, pan_no varchar, trns_name varchar);
INSERT INTO mst_ac_mast (co_path, ac_code, ac_name, add_1, add_2, grac_code, st_code, br_code, phone_o, mobile, nw_gst_no, state_code,
  head3, email, pan_no, trns_name) VALUES
('C001', 1, 'SALES BOOK', '', '', 10, 1, 0, '', '', '', '24', '', '', '', ''),
('C001', 2, 'PURCHASE BOOK', '', '', 11, 1, 0, '', '', '', '24', '', '', '', ''),
('C001', 3, 'CASH BOOK', '', '', 12, 1, 0, '', '', '', '24', '', '', '', ''),
('C001', 10, 'SHREE FABRICS', '5 MG ROAD', 'RING ROAD', 38, 1, 30, '0261-111111', '9800000010', '24AAAAA1111A1Z1', '24', '395003',
 'shree@example.in', 'AAAAA1111A', 'VRL LOGISTICS'),
('C001', 11, 'RAJ TEXTILES', '7 KALBADEVI', '', 38, 2, 30, '022-222222', '9800000011', '27BBBBB2222B1Z2', '27', '400002',
 'raj@example.in', 'BBBBB2222B', 'MUMBAI ROADWAYS'),
('C001', 20, 'KRISHNA MILLS', 'GIDC PANDESARA', '', 48, 1, 30, '0261-333333', '9800000020', '24CCCCC3333C1Z3', '24', '394221',
 'krishna@example.in', 'CCCCC3333C', ''),
('C001', 21, 'GANESH PROCESSORS', 'SACHIN GIDC', '', 48, 1, 30, '0261-444444', '9800000021', '24DDDDD4444D1Z4', '24', '394230',
 'ganesh@example.in', 'DDDDD4444D', ''),
('C001', 30, 'MEHTA BROKERS', 'RING ROAD', '', 50, 1, 30, '', '9800000030', '', '24', '395002', '', '', '');
CREATE VIEW vw_mst_ac_mast AS SELECT * FROM mst_ac_mast;

CREATE TABLE mst_it_mast (co_path varchar, item_code int, item_name varchar, hsn_code varchar, sl_rate numeric(12,2));
INSERT INTO mst_it_mast VALUES ('C001', 1, 'COTTON SAREE', '5208', 450), ('C001', 2, 'SILK DUPATTA', '5007', 300);

CREATE TABLE t_bill (co_path varchar, sp_type varchar, ent_no int, sral_no int, tr_code int, bill_no int, ncbill_no varchar,
  bill_date date, ac_code int, sup_code int, br_code int, dl_code int, trns_name varchar, haste varchar, lot_no varchar,
  lr_no varchar, lr_date date, remark_1 varchar, remark_2 varchar, open_close varchar DEFAULT 'P', pend varchar DEFAULT 'P',
  to_pcs numeric(12,2), to_qty numeric(12,2), taxable_amt numeric(12,2), sgst_per numeric(12,2) DEFAULT 0, sgst_amt numeric(12,2) DEFAULT 0,
  cgst_per numeric(12,2) DEFAULT 0, cgst_amt numeric(12,2) DEFAULT 0, igst_per numeric(12,2) DEFAULT 0, igst_amt numeric(12,2) DEFAULT 0,
  net_tot numeric(12,2), paid_amt numeric(12,2) DEFAULT 0, per_1 numeric(12,2) DEFAULT 0, amt_1 numeric(12,2) DEFAULT 0,
  per_2 numeric(12,2) DEFAULT 0, amt_2 numeric(12,2) DEFAULT 0, amt_4 numeric(12,2) DEFAULT 0, t_add numeric(12,2) DEFAULT 0,
  tcs_amt numeric(12,2) DEFAULT 0, disc_amt numeric(12,2) DEFAULT 0, salertn_amt numeric(12,2) DEFAULT 0, jv_adls numeric(12,2) DEFAULT 0);
INSERT INTO t_bill (co_path, sp_type, ent_no, sral_no, tr_code, bill_no, ncbill_no, bill_date, ac_code, sup_code, br_code, dl_code,
  trns_name, haste, lot_no, lr_no, lr_date, remark_1, to_pcs, to_qty, taxable_amt, sgst_per, sgst_amt, cgst_per, cgst_amt, igst_per,
  igst_amt, net_tot, paid_amt) VALUES
('C001', '1SL', 1, 1, 1, 101, 'S/101', '2025-04-10', 10, 0, 30, 10, 'VRL LOGISTICS', 'RAMESH', '', 'LR501', '2025-04-11',
 'urgent "A" grade', 10, 100, 45000, 2.5, 1125, 2.5, 1125, 0, 0, 47250, 20000),
('C001', '1SL', 2, 2, 1, 102, 'S/102', '2025-05-12', 10, 0, 30, 10, 'VRL LOGISTICS', 'RAMESH', '', 'LR544', '2025-05-13', '', 2, 20, 9000,
 2.5, 225, 2.5, 225, 0, 0, 9450, 0),
('C001', '1SL', 3, 3, 1, 103, 'S/103', '2025-04-15', 11, 0, 30, 11, 'MUMBAI ROADWAYS', '', '', 'LR610', '2025-04-16', '', 10, 100, 30000,
 0, 0, 0, 0, 5, 1500, 31500, 0),
('C001', '1SL', 4, 4, 1, 104, 'S/104', '2025-05-20', 11, 0, 30, 11, 'MUMBAI ROADWAYS', '', '', 'LR655', '2025-05-21', '', 2, 20, 6000,
 0, 0, 0, 0, 5, 300, 6300, 3000),
('C001', '1PU', 11, 1, 2, 501, 'KM/501', '2025-04-05', 20, 0, 30, 20, '', '', '', '', NULL, 'grey', 20, 200, 20000, 2.5, 500, 2.5, 500,
 0, 0, 21000, 0),
('C001', '1PU', 12, 2, 2, 538, 'KM/538', '2025-05-06', 20, 0, 30, 20, '', '', '', '', NULL, '', 10, 100, 10000, 2.5, 250, 2.5, 250, 0, 0,
 10500, 5000),
('C001', '1PU', 13, 3, 2, 77, 'GP/77', '2025-04-08', 21, 0, 30, 21, '', '', '', '', NULL, '', 5, 50, 4000, 2.5, 100, 2.5, 100, 0, 0, 4200, 0),
('C001', '1PU', 14, 4, 2, 91, 'GP/91', '2025-05-09', 21, 0, 30, 21, '', '', '', '', NULL, '', 5, 50, 4000, 2.5, 100, 2.5, 100, 0, 0, 4200, 0),
('C001', '1JB', 21, 1, 2, 12, 'GP/J12', '2025-04-25', 21, 0, 30, 21, '', '', 'L1', '', NULL, 'dyeing', 20, 200, 6000, 2.5, 150, 2.5, 150,
 0, 0, 6300, 0),
('C001', '1WK', 31, 1, 2, 7, 'KM/W7', '2025-05-02', 20, 0, 30, 20, '', '', '', '', NULL, 'stitching', 10, 100, 2000, 2.5, 50, 2.5, 50,
 0, 0, 2100, 0),
('C001', '1AG', 41, 1, 1, 901, 'A/901', '2025-04-12', 10, 20, 30, 10, 'VRL LOGISTICS', '', 'LOT-1', 'LR701', '2025-04-13', '', 10, 100,
 20000, 2.5, 500, 2.5, 500, 0, 0, 21000, 20000),
('C001', '1AG', 42, 2, 1, 902, 'A/902', '2025-05-14', 10, 20, 30, 10, 'VRL LOGISTICS', '', 'LOT-2', 'LR742', '2025-05-15', '', 5, 50,
 10000, 2.5, 250, 2.5, 250, 0, 0, 10500, 5000),
('C001', '1AG', 43, 3, 1, 903, 'A/903', '2025-04-18', 11, 21, 30, 11, 'MUMBAI ROADWAYS', '', 'LOT-3', 'LR760', '2025-04-19', '', 8, 80,
 12000, 0, 0, 0, 0, 5, 600, 12600, 6000),
('C001', '1AG', 44, 4, 1, 904, 'A/904', '2025-05-22', 11, 21, 30, 11, 'MUMBAI ROADWAYS', '', 'LOT-4', 'LR781', '2025-05-23', '', 4, 40,
 6000, 0, 0, 0, 0, 5, 300, 6300, 0);

CREATE TABLE t_bill_item (co_path varchar, sp_type varchar, ent_no int, sr_no int, item_code int, it_pcs numeric(12,2),
  it_qty numeric(12,2), it_rate numeric(12,2), it_amount numeric(12,2), it_cut numeric(12,2) DEFAULT 10, it_fld numeric(12,2) DEFAULT 1,
  it_disc1 numeric(12,2) DEFAULT 0, it_disc2 numeric(12,2) DEFAULT 0, it_disc3 numeric(12,2) DEFAULT 0);
INSERT INTO t_bill_item (co_path, sp_type, ent_no, sr_no, item_code, it_pcs, it_qty, it_rate, it_amount) VALUES
('C001', '1SL', 1, 1, 1, 6, 60, 450, 27000), ('C001', '1SL', 1, 2, 2, 4, 40, 450, 18000), ('C001', '1SL', 2, 1, 1, 2, 20, 450, 9000),
('C001', '1SL', 3, 1, 2, 10, 100, 300, 30000), ('C001', '1SL', 4, 1, 2, 2, 20, 300, 6000),
('C001', '1PU', 11, 1, 1, 10, 100, 100, 10000), ('C001', '1PU', 11, 2, 2, 10, 100, 100, 10000), ('C001', '1PU', 12, 1, 1, 10, 100, 100, 10000),
('C001', '1PU', 13, 1, 2, 5, 50, 80, 4000), ('C001', '1PU', 14, 1, 2, 5, 50, 80, 4000),
('C001', '1AG', 41, 1, 1, 6, 60, 200, 12000), ('C001', '1AG', 41, 2, 2, 4, 40, 200, 8000), ('C001', '1AG', 42, 1, 1, 5, 50, 200, 10000),
('C001', '1AG', 43, 1, 2, 8, 80, 150, 12000), ('C001', '1AG', 44, 1, 2, 4, 40, 150, 6000);

CREATE VIEW vw_bill AS SELECT b.*, z.from_year_int, z.co_short, z.co_name AS company, c.ac_name AS party, c.ac_name AS buyer,
  s.ac_name AS supplier, e.ac_name AS broker, k.ac_name AS book, t.st_name AS city, b.trns_name AS transport, b.per_1 AS discount,
  'N' AS old_new, b.net_tot - b.paid_amt - b.disc_amt - b.salertn_amt - b.jv_adls AS bal_amt
FROM t_bill b JOIN j_company z ON z.co_path = b.co_path
JOIN mst_ac_mast c ON c.co_path = b.co_path AND c.ac_code = b.ac_code
LEFT JOIN mst_ac_mast s ON s.co_path = b.co_path AND s.ac_code = b.sup_code
LEFT JOIN mst_ac_mast e ON e.co_path = b.co_path AND e.ac_code = b.br_code
LEFT JOIN mst_ac_mast k ON k.co_path = b.co_path AND k.ac_code = b.tr_code
LEFT JOIN mst_station t ON t.co_path = c.co_path AND t.st_code = c.st_code;
CREATE VIEW vw_bill_item AS SELECT i.*, b.ncbill_no, b.tr_code, b.from_year_int, m.item_name AS item, m.hsn_code, i.it_qty AS it_qty1
FROM t_bill_item i JOIN vw_bill b ON b.co_path = i.co_path AND b.sp_type = i.sp_type AND b.ent_no = i.ent_no
JOIN mst_it_mast m ON m.co_path = i.co_path AND m.item_code = i.item_code;

CREATE VIEW app_vw_register_sales_summary AS SELECT * FROM vw_bill WHERE sp_type = '1SL';
CREATE VIEW app_evraro_vw_os_sales_all AS SELECT * FROM vw_bill WHERE sp_type = '1SL';
CREATE VIEW app_vw_register_purchase_summary AS SELECT * FROM vw_bill WHERE sp_type = '1PU';
CREATE VIEW app_evraro_vw_os_purchase_all AS SELECT * FROM vw_bill WHERE sp_type = '1PU';
CREATE VIEW app_evraro_vw_os_process_all AS SELECT * FROM vw_bill WHERE sp_type = '1JB';
CREATE VIEW app_evraro_vw_os_jobwork_all AS SELECT * FROM vw_bill WHERE sp_type = '1WK';
CREATE VIEW app_evraro_vw_t_agency AS SELECT * FROM vw_bill WHERE sp_type = '1AG';
CREATE VIEW app_evraro_vw_os_agency_all AS SELECT * FROM vw_bill WHERE sp_type = '1AG';
CREATE VIEW app_evraro_vw_os_agencynew_all AS SELECT * FROM vw_bill WHERE sp_type = '1AG';
CREATE VIEW app_vw_register_sales_detail AS SELECT * FROM vw_bill_item WHERE sp_type = '1SL';
CREATE VIEW app_vw_register_purchase_detail AS SELECT * FROM vw_bill_item WHERE sp_type = '1PU';
CREATE VIEW app_evraro_vw_t_agency_detail AS SELECT * FROM vw_bill_item WHERE sp_type = '1AG';

CREATE TABLE t_trandata (co_path varchar, ent_no int, sr_no int, sp_type varchar, tr_type varchar, ac_code int, tr_code int,
  ent_date date, ncbill_no varchar, remark_1 varchar, remark_2 varchar, dr_amount numeric(12,2), cr_amount numeric(12,2),
  pend varchar, acc_pay varchar, chq_dd_no varchar);
INSERT INTO t_trandata VALUES
('C001', 1, 0, '1SL', 'SL', 10, 1, '2025-04-10', 'S/101', 'urgent "A" grade', '', 47250, 0, 'P', 'B', ''),
('C001', 2, 0, '1SL', 'SL', 10, 1, '2025-05-12', 'S/102', '', '', 9450, 0, 'P', 'B', ''),
('C001', 61, 1, '1CB', 'CB', 10, 3, '2025-05-30', '', 'part payment', '', 0, 20000, '', 'A', 'CHQ 004512'),
('C001', 3, 0, '1SL', 'SL', 11, 1, '2025-04-15', 'S/103', '', '', 31500, 0, 'P', 'B', ''),
('C001', 4, 0, '1SL', 'SL', 11, 1, '2025-05-20', 'S/104', '', '', 6300, 0, 'P', 'B', ''),
('C001', 11, 0, '1PU', 'PU', 20, 2, '2025-04-05', 'KM/501', 'grey', '', 0, 21000, 'P', 'B', ''),
('C001', 13, 0, '1PU', 'PU', 21, 2, '2025-04-08', 'GP/77', '', '', 0, 4200, 'P', 'B', '');
CREATE VIEW app_vw_ledger_account AS SELECT a.*, z.from_year_int, z.co_short, c.ac_name, b.ac_name AS book_name
FROM t_trandata a JOIN j_company z ON z.co_path = a.co_path
JOIN mst_ac_mast c ON c.co_path = a.co_path AND c.ac_code = a.ac_code
LEFT JOIN mst_ac_mast b ON b.co_path = a.co_path AND b.ac_code = a.tr_code;
CREATE VIEW app_evraro_vw_ledger_account AS SELECT * FROM app_vw_ledger_account;

CREATE TABLE i_job_issue (co_path varchar, ent_no int, no_sr int, chln_no int, ncchln_no varchar, chln_date date, ac_code int,
  br_code int, tr_code int, item_code int, iss_pcs numeric(12,2), iss_qty numeric(12,2), job_rate numeric(12,2), it_cut numeric(12,2),
  rec_pcs numeric(12,2), short_pcs numeric(12,2), cons_pcs numeric(12,2), plain_pcs numeric(12,2), billno varchar, billdt date);
INSERT INTO i_job_issue VALUES
('C001', 71, 1, 1, 'JI/1', '2025-04-03', 20, 30, 2, 1, 20, 200, 15, 10, 10, 1, 0, 0, 'KM/W7', '2025-05-02'),
('C001', 72, 1, 2, 'JI/2', '2025-05-04', 20, 30, 2, 2, 10, 100, 12, 10, 0, 0, 0, 0, '', NULL),
('C001', 73, 1, 3, 'JI/3', '2025-04-07', 21, 30, 2, 1, 8, 80, 15, 10, 8, 0, 0, 0, 'GP/J12', '2025-04-25'),
('C001', 74, 1, 4, 'JI/4', '2025-05-08', 21, 30, 2, 2, 6, 60, 12, 10, 2, 0, 1, 0, '', NULL);
CREATE VIEW app_vw_jobwork_stock AS SELECT z.co_short, z.from_year_int, a.co_path, a.ent_no, a.no_sr, a.chln_no, a.ncchln_no,
  a.chln_date, a.iss_pcs, a.iss_qty, a.job_rate, a.it_cut, a.billno, a.billdt, a.rec_pcs, a.short_pcs, a.cons_pcs, a.plain_pcs,
  a.bal_pcs, round(a.bal_pcs * a.job_rate, 0) AS bal_amt, b.ac_name AS party, d.item_name AS item, a.ac_code::varchar AS ac_code,
  a.br_code, a.tr_code
FROM (SELECT *, iss_pcs - rec_pcs - short_pcs - cons_pcs - plain_pcs AS bal_pcs FROM i_job_issue) a
JOIN j_company z ON z.co_path = a.co_path
JOIN mst_ac_mast b ON b.co_path = a.co_path AND b.ac_code = a.ac_code
JOIN mst_it_mast d ON d.co_path = a.co_path AND d.item_code = a.item_code;

CREATE TABLE i_mill_ch (co_path varchar, ent_no int, sral_no int, chln_no int, ncchln_no varchar, chln_date date, ac_code int,
  pu_code int, item_code int, lot_no varchar, master_name varchar, transport varchar, lr_no varchar, remark_1 varchar,
  remark_2 varchar, pu_billno varchar, pu_amount numeric(12,2), job_rate numeric(12,2));
INSERT INTO i_mill_ch VALUES
('C001', 51, 1, 1, 'MC/1', '2025-04-06', 20, 20, 1, 'L1', 'DYEING', 'SELF', '', 'shade red', '', 'KM/501', 21000, 12),
('C001', 52, 2, 2, 'MC/2', '2025-05-07', 20, 20, 2, 'L2', 'PRINTING', 'SELF', '', '', '', 'KM/538', 10500, 10),
('C001', 53, 3, 3, 'MC/3', '2025-04-09', 21, 21, 2, 'L3', 'DYEING', 'SELF', '', '', '', 'GP/77', 4200, 12),
('C001', 54, 4, 4, 'MC/4', '2025-05-10', 21, 21, 2, 'L4', 'WASHING', 'SELF', '', '', '', 'GP/91', 4200, 8);
CREATE TABLE i_mill_dt (co_path varchar, ent_no int, sr_no int, it_pcs numeric(12,2), it_qty numeric(12,2), rec_pcs numeric(12,2),
  rec_qty numeric(12,2));
INSERT INTO i_mill_dt VALUES ('C001', 51, 1, 10, 100, 10, 98), ('C001', 51, 2, 10, 100, 0, 0), ('C001', 52, 1, 10, 100, 5, 50),
('C001', 53, 1, 5, 50, 5, 49), ('C001', 54, 1, 5, 50, 0, 0);
CREATE VIEW app_vw_process_stock_dtl AS SELECT a.*, z.from_year_int, z.co_short, m.ac_name AS mill_name, p.ac_name AS purchase_party,
  i.item_name, d.iss_pcs, d.iss_qty, d.rec_pcs, d.rec_qty, d.iss_pcs - d.rec_pcs AS bal_pcs, d.iss_qty - d.rec_qty AS bal_qty,
  CASE WHEN d.iss_qty > d.rec_qty THEN 'Y' ELSE 'N' END AS pending
FROM i_mill_ch a JOIN j_company z ON z.co_path = a.co_path
JOIN mst_ac_mast m ON m.co_path = a.co_path AND m.ac_code = a.ac_code
LEFT JOIN mst_ac_mast p ON p.co_path = a.co_path AND p.ac_code = a.pu_code
JOIN mst_it_mast i ON i.co_path = a.co_path AND i.item_code = a.item_code
JOIN (SELECT co_path, ent_no, sum(it_pcs) AS iss_pcs, sum(it_qty) AS iss_qty, sum(rec_pcs) AS rec_pcs, sum(rec_qty) AS rec_qty
  FROM i_mill_dt GROUP BY co_path, ent_no) d ON d.co_path = a.co_path AND d.ent_no = a.ent_no;

CREATE TABLE t_agency_order (co_path varchar, ent_no int, ord_no varchar, ord_date date, ac_code int, sup_code int, br_code int,
  dl_code int, remark_1 varchar, open_close varchar, sr_no int, item_code int, unit varchar, ord_pcs numeric(12,2),
  ord_qty numeric(12,2), sl_pcs numeric(12,2), sl_qty numeric(12,2), it_rate numeric(12,2), it_amount numeric(12,2), stock_cp varchar);
INSERT INTO t_agency_order VALUES
('C001', 81, 'PO/1', '2025-04-02', 10, 20, 30, 10, 'before diwali', 'O', 1, 1, 'MTR', 10, 100, 6, 60, 200, 20000, 'C'),
('C001', 81, 'PO/1', '2025-04-02', 10, 20, 30, 10, 'before diwali', 'O', 2, 2, 'MTR', 5, 50, 4, 40, 200, 10000, 'C'),
('C001', 82, 'PO/2', '2025-05-03', 11, 21, 30, 11, '', 'O', 1, 2, 'MTR', 10, 100, 4, 40, 150, 15000, 'P');
CREATE VIEW app_vw_t_agency_order_status AS SELECT o.*, z.from_year_int, z.co_short, c.ac_name AS party, s.ac_name AS supplier,
  e.ac_name AS broker, d.ac_name AS delivery, m.item_name AS item, o.ord_pcs - o.sl_pcs AS bal_pcs, o.ord_qty - o.sl_qty AS bal_qty
FROM t_agency_order o JOIN j_company z ON z.co_path = o.co_path
JOIN mst_ac_mast c ON c.co_path = o.co_path AND c.ac_code = o.ac_code
JOIN mst_ac_mast s ON s.co_path = o.co_path AND s.ac_code = o.sup_code
JOIN mst_ac_mast e ON e.co_path = o.co_path AND e.ac_code = o.br_code
JOIN mst_ac_mast d ON d.co_path = o.co_path AND d.ac_code = o.dl_code
JOIN mst_it_mast m ON m.co_path = o.co_path AND m.item_code = o.item_code;

CREATE TABLE t_agency_cash_mn (co_path varchar, ent_no int, sral_no int, rec_pay varchar, tr_code int, rec_date date,
  rec_amt numeric(12,2), remark_1 varchar, remark_2 varchar, ac_code int, sup_code int, newcbform varchar);
INSERT INTO t_agency_cash_mn VALUES ('C001', 91, 1, 'R', 3, '2025-05-25', 25000, 'neft', '', 10, 20, 'Y'),
('C001', 92, 2, 'R', 3, '2025-05-28', 6000, 'cheque', '', 11, 21, 'Y');
CREATE TABLE t_agency_cash_rpd (co_path varchar, ent_no int, sr_no int, new varchar, invoice varchar, bill_date date,
  bill_amt numeric(12,2), adjust numeric(12,2), commi_amt numeric(12,2), amt_1 numeric(12,2) DEFAULT 0, amt_2 numeric(12,2) DEFAULT 0,
  amt_3 numeric(12,2) DEFAULT 0, amt_4 numeric(12,2) DEFAULT 0, amt_5 numeric(12,2) DEFAULT 0, amt_6 numeric(12,2) DEFAULT 0,
  amt_7 numeric(12,2) DEFAULT 0);
INSERT INTO t_agency_cash_rpd (co_path, ent_no, sr_no, new, invoice, bill_date, bill_amt, adjust, commi_amt, amt_3) VALUES
('C001', 91, 1, 'N', 'A/901', '2025-04-12', 21000, 20000, 420, 0), ('C001', 91, 2, 'N', 'A/902', '2025-05-14', 10500, 5000, 100, 0),
('C001', 92, 1, 'N', 'A/903', '2025-04-18', 12600, 6000, 120, 100);
-- A second company of the year, whose receipt 91/1 has the same entry and serial numbers as C001's
-- (a bill of C001's receipt entered after it).
INSERT INTO j_company (co_path, co_code, co_short, co_name, from_year, from_year_int, from_date) VALUES
('C002', 2, 'EVS', 'EVRARO SILKS', '2025-2026', 2025, '2025-04-01');
INSERT INTO mst_ac_mast (co_path, ac_code, ac_name, grac_code, st_code, br_code) VALUES
('C002', 10, 'SHREE FABRICS', 38, 1, 30), ('C002', 20, 'KRISHNA MILLS', 48, 1, 30);
INSERT INTO t_agency_cash_mn VALUES ('C002', 91, 1, 'R', 3, '2025-06-02', 9000, 'neft', '', 10, 20, 'Y');
INSERT INTO t_agency_cash_rpd (co_path, ent_no, sr_no, new, invoice, bill_date, bill_amt, adjust, commi_amt) VALUES
('C002', 91, 1, 'N', 'S/11', '2025-05-02', 5000, 5000, 50), ('C002', 91, 2, 'N', 'S/12', '2025-05-09', 4000, 4000, 40);
INSERT INTO t_agency_cash_rpd (co_path, ent_no, sr_no, new, invoice, bill_date, bill_amt, adjust, commi_amt) VALUES
('C001', 91, 3, 'N', 'A/904', '2025-05-20', 3000, 3000, 30);
