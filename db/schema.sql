-- Schema of the expense management site (PostgreSQL). Loaded fresh by run.sh.
create table Company (CompanyID uuid primary key, CompanyName text not null);
create table Office (OfficeID uuid primary key, CompanyID uuid, OfficeCode text not null, OfficeName text, IsHeadOffice boolean not null default false);
create table Designation (DesignationID uuid primary key, DesignationName text not null);
create table Employee (EmployeeID uuid primary key, EmployeeCode text not null unique, EmployeeName text not null, DesignationID uuid,
  OfficeID uuid, ReportingTo uuid, EmailID text, Mobile text, IsActive boolean not null default true);
create table City (CityID uuid primary key, CityCode text not null unique, CityName text not null);
create table Menu (MenuID uuid primary key, PageName text not null, MenuName text not null, ParentMenuName text not null);
create table Counter (CounterName text primary key, LastValue integer not null default 0);

create table EMS_PurposeMaster (PurposeID uuid primary key, Purpose text not null, IsActive boolean not null default true);
create table EMS_ReImbursementMaster (HeadID uuid primary key, HeadCode text not null, HeadName text not null, IsActive boolean not null default true);
create table EMS_EmployeeWiseReImbursementHead (EmployeeWiseHeadID uuid primary key, EmployeeID uuid not null, HeadID uuid not null, Amount numeric not null default 0);
create table EMS_ReImbursementClaim (ReImbursementClaimID uuid primary key, EmployeeID uuid, MonthID integer, YearID integer, HeadID uuid,
  EligibleAmount numeric, BillNo text, BillDate timestamp, BillAmount numeric, ClaimAmount numeric, Remarks text, DocumentPath text,
  CreatedBy uuid, CreatedOn timestamp not null default now());
create table EMS_TransportModeMaster (TransportModeID uuid primary key, TransportModeCode text not null, TransportModeName text not null,
  TransportType text, RatePerKm numeric, WithEffectiveFrom timestamp, IsBillRequired boolean not null default false, IsActive boolean not null default true);
create table EMS_DesignationWiseTranspostModeMaster (DesignationWiseTranspostModeID uuid primary key, DesignationID uuid, TransportModeID uuid,
  IsActive boolean not null default true, CreatedBy uuid, CreatedOn timestamp, ModifiedBy uuid, ModifiedOn timestamp);
create table EMS_FinanceEmployee (FinanceEmployeeID uuid primary key, EmployeeID uuid, EmailID text, Mobile text, IsActive boolean not null default true);

create table EMS_ConveyanceVoucherSummary (ConveyanceVoucherSummaryID uuid primary key, ConveyanceVoucherNo text, EmployeeID uuid, ReportingTo uuid,
  CreatedOn timestamp, IsReportingApprove boolean not null default false, ForwardToFinance uuid, IsFinanceApprove boolean not null default false,
  ModifiedBy uuid, ModifiedOn timestamp);
create table EMS_ConveyanceVoucherDetail (ConveyanceVoucherDetailID uuid primary key, ConveyanceVoucherSummaryID uuid, StartPoint text, EndPoint text,
  DistanceBetweenOfficeHome numeric, Date timestamp, CityID uuid, FromPlace text, ToPlace text, PurposeOfVisit text, TransportModeID uuid,
  TotalKm numeric, Less numeric, RatePerKm numeric, NetKmPayable numeric, AmountClaimed numeric, UserClaimed numeric,
  IsReportingApprove boolean not null default false, ReportingApproveAmount numeric, IsFinanceApprove boolean not null default false,
  FinanceApproveAmount numeric, BillNo text, BillDate timestamp, BillAmount text, DocumentPath text, Remarks text);

create table EMS_TravellingVoucherSummary (TravellingVoucherSummaryID uuid primary key, TravellingVoucherNo text, EmployeeID uuid, ReportingTo uuid,
  CreatedOn timestamp, IsReportingApprove boolean not null default false, ForwardToFinance uuid, IsFinanceApprove boolean not null default false,
  ModifiedBy uuid, ModifiedOn timestamp);
create table EMS_TravellingVoucherDetail (TravellingVoucherDetailID uuid primary key, TravellingVoucherSummaryID uuid, HeadID uuid,
  ExpenseStartDate timestamp, ExpenseEndDate timestamp, Amount numeric, Remarks text, DocumentPath text,
  IsReportingApprove boolean not null default false, ReportingApproveAmount numeric, IsFinanceApprove boolean not null default false,
  FinanceApproveAmount numeric);

create table EMS_TourPlanSummary (TourPlanSummaryID uuid primary key, TourPlanNo text, EmployeeID uuid, ReportingTo uuid, CreatedOn timestamp,
  IsReportingApprove boolean not null default false, ModifiedBy uuid, ModifiedOn timestamp);
create table EMS_TourPlanDetail (TourPlanDetailID uuid primary key, TourPlanSummaryID uuid, FromCityID uuid, ToCityID uuid, FromDate timestamp,
  ToDate timestamp, TotalDays integer, PurposeOfVisit text, TransportModeID uuid, IsTravelDeskTicketBooking boolean not null default false,
  Time text, Class text, IsTravelDeskHotelBooking boolean not null default false, TownID uuid, CheckInDate timestamp, CheckOutDate timestamp,
  CheckInTime text, NoOfDays integer);
create table EMS_TravelDesk (TravalDeskID uuid primary key, TourPlanSummaryID uuid, TicketDocumentPath text, HotelDocumentPath text,
  CreatedBy uuid, CreatedOn timestamp);
