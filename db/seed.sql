-- Seed data: one company, a head office and a branch, employees (E001 director, E002 manager,
-- E003 and E005 executives reporting to E002, E004 finance), masters and the menu.
insert into Company values ('10000000-0000-0000-0000-000000000001', 'DEMO INDUSTRIES LTD');
insert into Office values
 ('20000000-0000-0000-0000-000000000001', '10000000-0000-0000-0000-000000000001', 'HO', 'HEAD OFFICE', true),
 ('20000000-0000-0000-0000-000000000002', '10000000-0000-0000-0000-000000000001', 'BR', 'PUNE BRANCH', false);
insert into Designation values
 ('30000000-0000-0000-0000-000000000001', 'DIRECTOR'), ('30000000-0000-0000-0000-000000000002', 'MANAGER'),
 ('30000000-0000-0000-0000-000000000003', 'EXECUTIVE'), ('30000000-0000-0000-0000-000000000004', 'ACCOUNTANT');
insert into Employee values
 ('40000000-0000-0000-0000-000000000001', 'E001', 'ANIL KUMAR', '30000000-0000-0000-0000-000000000001', '20000000-0000-0000-0000-000000000001', null, 'anil@demo.example', '9800000001', true),
 ('40000000-0000-0000-0000-000000000002', 'E002', 'RAVI SHARMA', '30000000-0000-0000-0000-000000000002', '20000000-0000-0000-0000-000000000001', '40000000-0000-0000-0000-000000000001', 'ravi@demo.example', '9800000002', true),
 ('40000000-0000-0000-0000-000000000003', 'E003', 'PRIYA NAIR', '30000000-0000-0000-0000-000000000003', '20000000-0000-0000-0000-000000000001', '40000000-0000-0000-0000-000000000002', 'priya@demo.example', '9800000003', true),
 ('40000000-0000-0000-0000-000000000004', 'E004', 'MEENA IYER', '30000000-0000-0000-0000-000000000004', '20000000-0000-0000-0000-000000000001', '40000000-0000-0000-0000-000000000001', 'meena@demo.example', '9800000004', true),
 ('40000000-0000-0000-0000-000000000005', 'E005', 'SURESH RAO', '30000000-0000-0000-0000-000000000003', '20000000-0000-0000-0000-000000000002', '40000000-0000-0000-0000-000000000002', 'suresh@demo.example', '9800000005', true);
insert into City values
 ('50000000-0000-0000-0000-000000000001', 'MUM', 'MUMBAI'), ('50000000-0000-0000-0000-000000000002', 'PUN', 'PUNE'),
 ('50000000-0000-0000-0000-000000000003', 'DEL', 'DELHI'), ('50000000-0000-0000-0000-000000000004', 'BLR', 'BANGALORE');
insert into Counter values ('NumberForConveyance', 0), ('EMS_TransportModeMaster', 3), ('DisbursementNumber', 0), ('TRAVELLINGVOUCHERNO', 0);

insert into EMS_PurposeMaster values ('60000000-0000-0000-0000-000000000001', 'CLIENT VISIT', true), ('60000000-0000-0000-0000-000000000002', 'OTHER', true);
insert into EMS_ReImbursementMaster values
 ('70000000-0000-0000-0000-000000000001', 'MED', 'MEDICAL', true), ('70000000-0000-0000-0000-000000000002', 'FUEL', 'FUEL', true),
 ('70000000-0000-0000-0000-000000000003', 'TEL', 'TELEPHONE', true), ('70000000-0000-0000-0000-000000000004', 'LODGE', 'LODGING', true);
insert into EMS_EmployeeWiseReImbursementHead
 select md5(e.EmployeeCode || h.HeadCode)::uuid, e.EmployeeID, h.HeadID, case h.HeadCode when 'MED' then 15000 when 'FUEL' then 12000 else 6000 end
 from Employee e cross join EMS_ReImbursementMaster h where h.HeadCode <> 'LODGE';
insert into EMS_TransportModeMaster values
 ('80000000-0000-0000-0000-000000000001', '0001', 'BUS', 'PUBLIC', 5, '2026-01-01', true, true),
 ('80000000-0000-0000-0000-000000000002', '0002', 'BIKE', 'PRIVATE', 3, '2026-01-01', false, true),
 ('80000000-0000-0000-0000-000000000003', '0003', 'CAR', 'PRIVATE', 8, '2026-01-01', false, true);
insert into EMS_DesignationWiseTranspostModeMaster values
 ('90000000-0000-0000-0000-000000000001', '30000000-0000-0000-0000-000000000002', '80000000-0000-0000-0000-000000000003', true, null, now(), null, now());
insert into EMS_FinanceEmployee values ('a0000000-0000-0000-0000-000000000001', '40000000-0000-0000-0000-000000000004', 'meena@demo.example', '9800000004', true);

insert into Menu select md5(p)::uuid, p || '.aspx', m, 'EXPENSE MANAGEMENT' from (values
 ('EMS_PurposeMaster', 'PURPOSE MASTER'), ('EMS_TransportModeMaster', 'TRANSPORT MODE MASTER'),
 ('EMS_ReImbursementMaster', 'RE-IMBURSEMENT MASTER'), ('EMS_FinanceEmployee', 'FINANCE EMPLOYEE'),
 ('EMS_DesignationWiseTransportMode', 'DESIGNATION WISE TRANSPORT MODE'), ('EmployeeWiseReImbursementHeads', 'EMPLOYEE WISE RE-IMBURSEMENT HEADS'),
 ('EMS_ConveyanceVoucher', 'CONVEYANCE VOUCHER'), ('EMS_ApprovalConveyanceVoucher', 'APPROVAL CONVEYANCE VOUCHER'),
 ('EMS_FinanceApprovalConveyanceVoucher', 'FINANCE APPROVAL CONVEYANCE VOUCHER'), ('EMS_ConveyanceVoucher_Old', 'CONVEYANCE VOUCHER (OLD)'),
 ('EMS_TravellingVoucher', 'TRAVELLING VOUCHER'), ('ApprovalTravellingVoucher', 'APPROVAL TRAVELLING VOUCHER'),
 ('EMS_FinanceApprovalTravellingVoucher', 'FINANCE APPROVAL TRAVELLING VOUCHER'), ('EMS_TourPlan', 'TOUR PLAN'),
 ('EMS_TravelDesk', 'TRAVEL DESK'), ('EMS_ReImbursementClaim', 'RE-IMBURSEMENT CLAIM')) as t(p, m);

-- Issue 3 (master pages): a head that only the reimbursement master test edits.
insert into EMS_ReImbursementMaster values ('70000000-0000-0000-0000-000000000301', 'MISC', 'MISCELLANEOUS', true);

-- A head whose code is not the start of its name, for the employee-wise heads search by code.
insert into EMS_EmployeeWiseReImbursementHead values (md5('E001LODGE')::uuid, '40000000-0000-0000-0000-000000000001', '70000000-0000-0000-0000-000000000004', 3000);
