/*
 * Builds the SQL for the pages' read-only lookups and returns DataSets whose column aliases are
 * the captions the grids show. Shared fragments are concatenated with each method's own where and
 * order clauses: the employee display column, the office filter, and the select lists for voucher
 * and tour-plan lines and summaries. Values travel through Db as @p0, @p1 and @p2 in argument
 * order. Voucher lists follow stages: unnumbered drafts for their owner, numbered ones awaiting
 * reporting approval, then reporting-approved ones awaiting the finance employee they were
 * forwarded to.
 */
using System;
using System.Data;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Reads single rows and the lists the pages show. List columns carry the names the pages read; a person, head
    /// or mode is shown as CODE - NAME, dates as dd/MM/yyyy and flags as Yes/No. Lists that take
    /// (employeeID, officeID, isHeadOffice) cover every office for a head-office user and the user's own office
    /// otherwise.
    /// </summary>
    public static class InformationManager
    {
        /// <summary>
        /// Code and name are joined in SQL, so code E01 shows as "E01 - " followed by the name. If
        /// either part is NULL, PostgreSQL's || makes the whole value NULL. The alias is
        /// double-quoted so its space and capitals survive.
        /// </summary>
        private const string kEmployeeName = "e.EmployeeCode || ' - ' || e.EmployeeName as \"Employee Name\"";
        private const string kOfficeScope = " (@p2 or e.OfficeID = @p1) ";

        /// <summary>
        /// Turns a boolean column into text. A NULL value falls to the else branch and shows No.
        /// </summary>
        private static string YesNo(string column, string name)
        {
            return "case when " + column + " then 'Yes' else 'No' end as \"" + name + "\"";
        }

        /// <summary>
        /// PostgreSQL's to_char gives the dd/MM/yyyy text that GenericConversion.ConvertToDateTime
        /// parses back. A NULL date stays NULL.
        /// </summary>
        private static string Day(string column, string name)
        {
            return "to_char(" + column + ", 'DD/MM/YYYY') as \"" + name + "\"";
        }

        public static DataRow GetDataRow(string tableName, string keyColumn, string id)
        {
            // The id text is parsed to a Guid first, so text that is not a Guid is queried as
            // Guid.Empty. Only the key value travels as a parameter; the table and column names
            // are part of the SQL text. No match gives null.
            DataTable table = Db.Query("select * from " + tableName + " where " + keyColumn + " = @p0", id.ConvertToGUID()).Tables[0];
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        #region Masters
        public static DataSet GetPurposeMaster()
        {
            return Db.Query("select PurposeID, Purpose as \"Purpose\", " + YesNo("IsActive", "Active") + " from EMS_PurposeMaster order by Purpose");
        }

        public static DataSet GetReImbursementMaster()
        {
            return Db.Query("select HeadID, HeadCode as \"Head Code\", HeadName as \"Head Name\", " + YesNo("IsActive", "Active")
                + " from EMS_ReImbursementMaster order by HeadCode");
        }

        public static DataSet GetTransportModeMaster()
        {
            return Db.Query("select TransportModeID, TransportModeCode as \"Transport Mode Code\", TransportModeName as \"Transport Mode Name\", "
                + "TransportType as \"Transport Type\", RatePerKm as \"Rate Per Km\", " + Day("WithEffectiveFrom", "With Effective From") + ", "
                + YesNo("IsBillRequired", "Bill Required") + ", " + YesNo("IsActive", "Active") + " from EMS_TransportModeMaster order by TransportModeCode");
        }

        public static DataSet GetTransportModeCodeName()
        {
            // Lists only active modes. Unquoted names such as this alias come back lower-cased
            // from PostgreSQL, but DataTable column lookup ignores case, so reading
            // TransportModeName still works.
            return Db.Query("select TransportModeID, TransportModeCode || ' - ' || TransportModeName as TransportModeName "
                + "from EMS_TransportModeMaster where IsActive order by TransportModeCode");
        }

        public static DataSet GetTransportModeWiseRatePerKM(string transportModeCode)
        {
            // The code match ignores case. The flag comes back as a raw boolean rather than
            // Yes/No, and an unknown code gives an empty table.
            return Db.Query("select RatePerKm, IsBillRequired, TransportType from EMS_TransportModeMaster where upper(TransportModeCode) = upper(@p0)", transportModeCode);
        }

        /// <summary>One row per designation and active transport mode.</summary>
        public static DataSet GetDesignationWiseTransportMode()
        {
            // Inner joins drop any mapping whose designation or mode row is missing. Only the
            // mapping's IsActive is checked here, not the mode's.
            return Db.Query("select d.DesignationID, d.DesignationName as \"Designation\", t.TransportModeCode || ' - ' || t.TransportModeName as \"Transport Mode\" "
                + "from EMS_DesignationWiseTranspostModeMaster m join Designation d on d.DesignationID = m.DesignationID "
                + "join EMS_TransportModeMaster t on t.TransportModeID = m.TransportModeID where m.IsActive order by d.DesignationName, t.TransportModeCode");
        }

        /// <summary>Every active transport mode, with IsActive telling whether the designation has it.</summary>
        public static DataSet GetDesignationWiseTransportMode(Guid designationID)
        {
            // Every active mode gets one row, so a page can show one choice per mode. The exists
            // subquery marks the modes with an active mapping for @p0, so a designation with no
            // mappings gets false on every row.
            return Db.Query("select t.TransportModeID, t.TransportModeCode || ' - ' || t.TransportModeName as TransportModeName, "
                + "exists (select 1 from EMS_DesignationWiseTranspostModeMaster m where m.DesignationID = @p0 and m.TransportModeID = t.TransportModeID and m.IsActive) as IsActive "
                + "from EMS_TransportModeMaster t where t.IsActive order by t.TransportModeCode", designationID);
        }

        public static DataSet GetEMSFinanceEmployee(Guid employeeID, Guid officeID, bool isHeadOffice)
        {
            // Unlike GetFinanceEmployee, this includes inactive records and shows the flag as
            // Yes/No. The office scope uses the joined employee's office.
            return Db.Query("select f.FinanceEmployeeID, " + kEmployeeName + ", f.EmailID as \"Email ID\", f.Mobile as \"Mobile\", " + YesNo("f.IsActive", "Active")
                + " from EMS_FinanceEmployee f join Employee e on e.EmployeeID = f.EmployeeID where" + kOfficeScope + "order by e.EmployeeCode",
                employeeID, officeID, isHeadOffice);
        }

        /// <summary>Active finance employees, first by employee code.</summary>
        public static DataSet GetFinanceEmployee(Guid employeeID, Guid officeID, bool isHeadOffice)
        {
            // Returns f.EmployeeID rather than FinanceEmployeeID, so a value picked from this list
            // is an employee key.
            return Db.Query("select f.EmployeeID, " + kEmployeeName + " from EMS_FinanceEmployee f join Employee e on e.EmployeeID = f.EmployeeID "
                + "where f.IsActive and" + kOfficeScope + "order by e.EmployeeCode", employeeID, officeID, isHeadOffice);
        }

        public static DataSet GetEmployeeWiseOfficeEmailAndMobileNo(string employeeCode)
        {
            return Db.Query("select EmailID as \"Email ID\", Mobile as \"Mobile\" from Employee where upper(EmployeeCode) = upper(@p0)", employeeCode);
        }
        #endregion

        #region Reimbursement
        public static DataSet GetEmployeeWiseReImbursementHead(Guid employeeID, Guid officeID, bool isHeadOffice)
        {
            return Db.Query("select " + kEmployeeName + ", h.HeadCode as \"Head Code\", h.HeadName as \"Head Name\", w.Amount as \"Amount\" "
                + "from EMS_EmployeeWiseReImbursementHead w join Employee e on e.EmployeeID = w.EmployeeID join EMS_ReImbursementMaster h on h.HeadID = w.HeadID "
                + "where" + kOfficeScope + "order by e.EmployeeCode, h.HeadCode", employeeID, officeID, isHeadOffice);
        }

        public static decimal GetEmployeeWiseHeadAmount(Guid employeeID, Guid headID)
        {
            object amount = Db.Scalar(null, "select Amount from EMS_EmployeeWiseReImbursementHead where EmployeeID = @p0 and HeadID = @p1", employeeID, headID);
            // ExecuteScalar yields null when the employee has no amount for the head, and that
            // reads as 0.
            return amount == null ? 0 : (decimal)amount;
        }

        public static DataSet GetEmployeeWiseTotalReImbursement(Guid employeeID)
        {
            // Two one-row subqueries are cross joined, so exactly one row comes back, and coalesce
            // turns no heads or no claims into 0. For example, heads summing 12000 and claims
            // summing 4500 give a balance of 7500. Claims are summed with no month or year filter.
            return Db.Query("select t.Total as TotalAnnualReimbursement, c.Claimed as TotalClaimAmount, t.Total - c.Claimed as BalanceAnnualReimbursement from "
                + "(select coalesce(sum(Amount), 0) as Total from EMS_EmployeeWiseReImbursementHead where EmployeeID = @p0) t, "
                + "(select coalesce(sum(ClaimAmount), 0) as Claimed from EMS_ReImbursementClaim where EmployeeID = @p0) c", employeeID);
        }

        public static DataSet GetReImbursementClaim(Guid employeeID, Guid officeID, bool isHeadOffice)
        {
            // Claims are listed newest first by creation time. HeadID and the claim ID come back
            // alongside the display columns.
            return Db.Query("select c.ReImbursementClaimID as \"ReImbursementClaimID\", " + kEmployeeName + ", c.MonthID as \"Month\", c.YearID as \"Year\", h.HeadName as \"Head Name\", "
                + "c.EligibleAmount as \"Eligible Amount\", c.BillNo as \"Bill No\", " + Day("c.BillDate", "Bill Date") + ", c.BillAmount as \"Bill Amount\", "
                + "c.ClaimAmount as \"Claim Amount\", c.Remarks as \"Remarks\", c.HeadID as \"HeadID\", c.DocumentPath as \"Document Path\" "
                + "from EMS_ReImbursementClaim c join Employee e on e.EmployeeID = c.EmployeeID join EMS_ReImbursementMaster h on h.HeadID = c.HeadID "
                + "where" + kOfficeScope + "order by c.CreatedOn desc", employeeID, officeID, isHeadOffice);
        }
        #endregion

        #region Conveyance voucher
        /// <summary>
        /// Shared select list for conveyance lines, with one row per detail that repeats its
        /// summary and employee columns. City and transport mode are left joins, so a line without
        /// them still appears, with NULL in those columns.
        /// </summary>
        private const string kConveyanceLines = "select s.ConveyanceVoucherSummaryID as \"ConveyanceVoucherSummaryID\", "
            + "d.ConveyanceVoucherDetailID as \"ConveyanceVoucherDetailID\", " + kEmployeeName + ", "
            + "to_char(d.Date, 'DD/MM/YYYY') as \"Date\", d.StartPoint as \"Start Point\", d.EndPoint as \"End Point\", c.CityName as \"City\", "
            + "d.FromPlace as \"From Place\", d.ToPlace as \"To Place\", d.PurposeOfVisit as \"Purpose Of Visit\", t.TransportModeName as \"Transport Mode\", "
            + "d.TotalKm as \"Total Km\", d.Less as \"Less Km\", d.RatePerKm as \"Rate Per Km\", d.NetKmPayable as \"Net Km Payable\", "
            + "d.AmountClaimed as \"Amount Claimed\", d.UserClaimed as \"UserClaimed\", d.ReportingApproveAmount as \"ReportingApproveAmount\", "
            + "d.FinanceApproveAmount as \"FinanceApproveAmount\", d.BillNo as \"Bill No\", d.BillAmount as \"Bill Amount\", d.Remarks as \"Remarks\" "
            + "from EMS_ConveyanceVoucherSummary s join EMS_ConveyanceVoucherDetail d on d.ConveyanceVoucherSummaryID = s.ConveyanceVoucherSummaryID "
            + "join Employee e on e.EmployeeID = s.EmployeeID left join City c on c.CityID = d.CityID "
            + "left join EMS_TransportModeMaster t on t.TransportModeID = d.TransportModeID ";

        /// <summary>
        /// One row per voucher. Amount is the sum of its lines' UserClaimed values, or NULL when it
        /// has no lines. Date is the summary's last modification.
        /// </summary>
        private const string kConveyanceSummaries = "select s.ConveyanceVoucherSummaryID as \"ConveyanceVoucherSummaryID\", "
            + "s.ConveyanceVoucherNo as \"Voucher No\", " + kEmployeeName + ", to_char(s.ModifiedOn, 'DD/MM/YYYY') as \"Date\", "
            + "(select sum(d.UserClaimed) from EMS_ConveyanceVoucherDetail d where d.ConveyanceVoucherSummaryID = s.ConveyanceVoucherSummaryID) as \"Amount\" "
            + "from EMS_ConveyanceVoucherSummary s join Employee e on e.EmployeeID = s.EmployeeID ";

        /// <summary>Lines of the employee's voucher that has no number yet.</summary>
        public static DataSet GetConveyanceVoucher(Guid employeeID)
        {
            // If more than one unnumbered summary exists for the employee, their lines are listed
            // together, oldest summary first.
            return Db.Query(kConveyanceLines + "where s.EmployeeID = @p0 and s.ConveyanceVoucherNo is null order by s.CreatedOn, d.Date", employeeID);
        }

        public static DataSet GetConveyanceVoucherSummary(Guid employeeID)
        {
            // Numbered vouchers not yet reporting-approved are listed both for their owner and for
            // the employee recorded in ReportingTo, so one list serves both views.
            return Db.Query(kConveyanceSummaries + "where s.ConveyanceVoucherNo is not null and not s.IsReportingApprove and (s.EmployeeID = @p0 or s.ReportingTo = @p0) "
                + "order by s.ConveyanceVoucherNo", employeeID);
        }

        public static DataSet GetConveyanceVoucherDetail(Guid summaryID)
        {
            // No status filter is applied, so the lines come back whatever stage the voucher is
            // at.
            return Db.Query(kConveyanceLines + "where s.ConveyanceVoucherSummaryID = @p0 order by d.Date", summaryID);
        }

        public static DataSet GetConveyanceVoucherSummaryForFinance(Guid employeeID)
        {
            // The stage after reporting approval: only vouchers forwarded to @p0 that are not yet
            // finance-approved.
            return Db.Query(kConveyanceSummaries + "where s.IsReportingApprove and not s.IsFinanceApprove and s.ForwardToFinance = @p0 order by s.ConveyanceVoucherNo", employeeID);
        }

        public static DataSet GetConveyanceVoucherDetailForFinance(Guid summaryID)
        {
            // Finance sees the same lines as the reporting view.
            return GetConveyanceVoucherDetail(summaryID);
        }
        #endregion

        #region Travelling voucher
        /// <summary>
        /// Same shape as the conveyance lines, with fewer columns. The ID columns are unaliased and
        /// so come back lower-cased. A line without a head shows a NULL Expense Head.
        /// </summary>
        private const string kTravellingLines = "select s.TravellingVoucherSummaryID, d.TravellingVoucherDetailID, " + kEmployeeName + ", "
            + "h.HeadCode || ' - ' || h.HeadName as \"Expense Head\", to_char(d.ExpenseStartDate, 'DD/MM/YYYY') as \"Start Date\", "
            + "to_char(d.ExpenseEndDate, 'DD/MM/YYYY') as \"End Date\", d.Amount as \"Amount\", d.ReportingApproveAmount as \"Reporting Approve Amount\", "
            + "d.FinanceApproveAmount as \"Finance Approve Amount\", d.Remarks as \"Remarks\" "
            + "from EMS_TravellingVoucherSummary s join EMS_TravellingVoucherDetail d on d.TravellingVoucherSummaryID = s.TravellingVoucherSummaryID "
            + "join Employee e on e.EmployeeID = s.EmployeeID left join EMS_ReImbursementMaster h on h.HeadID = d.HeadID ";

        /// <summary>
        /// Amount sums the lines' Amount column, not either approved amount.
        /// </summary>
        private const string kTravellingSummaries = "select s.TravellingVoucherSummaryID, s.TravellingVoucherNo as \"Voucher No\", " + kEmployeeName + ", "
            + "to_char(s.ModifiedOn, 'DD/MM/YYYY') as \"Date\", (select sum(d.Amount) from EMS_TravellingVoucherDetail d "
            + "where d.TravellingVoucherSummaryID = s.TravellingVoucherSummaryID) as \"Amount\" "
            + "from EMS_TravellingVoucherSummary s join Employee e on e.EmployeeID = s.EmployeeID ";

        public static DataSet GetTravellingVoucher(Guid employeeID)
        {
            // The employee's unnumbered draft lines, ordered by summary and then by expense start
            // date.
            return Db.Query(kTravellingLines + "where s.EmployeeID = @p0 and s.TravellingVoucherNo is null order by s.CreatedOn, d.ExpenseStartDate", employeeID);
        }

        public static DataSet GetTravellingVoucherSummary(Guid employeeID)
        {
            // Same filter as the conveyance summary list: numbered, not reporting-approved, and
            // owned by or reporting to @p0.
            return Db.Query(kTravellingSummaries + "where s.TravellingVoucherNo is not null and not s.IsReportingApprove and (s.EmployeeID = @p0 or s.ReportingTo = @p0) "
                + "order by s.TravellingVoucherNo", employeeID);
        }

        public static DataSet GetTravellingVoucherDetail(Guid summaryID)
        {
            return Db.Query(kTravellingLines + "where s.TravellingVoucherSummaryID = @p0 order by d.ExpenseStartDate", summaryID);
        }

        public static DataSet GetTravellingVoucherSummaryForFinance(Guid employeeID)
        {
            // Vouchers that are reporting-approved but not finance-approved, forwarded to @p0.
            return Db.Query(kTravellingSummaries + "where s.IsReportingApprove and not s.IsFinanceApprove and s.ForwardToFinance = @p0 order by s.TravellingVoucherNo", employeeID);
        }

        public static DataSet GetTravellingVoucherDetailForFinance(Guid summaryID)
        {
            return GetTravellingVoucherDetail(summaryID);
        }
        #endregion

        #region Tour plan
        /// <summary>
        /// Uses three separate City joins (from, to and town) and a second Employee join for
        /// ReportingTo, all of them left joins. Because there is no coalesce, a missing city or
        /// manager shows as NULL rather than a partial "CODE - NAME".
        /// </summary>
        private const string kTourLines = "select s.TourPlanSummaryID, d.TourPlanDetailID, " + kEmployeeName + ", "
            + "f.CityCode || ' - ' || f.CityName as \"From City\", t.CityCode || ' - ' || t.CityName as \"To City\", "
            + "to_char(d.FromDate, 'DD/MM/YYYY') as \"From Date\", to_char(d.ToDate, 'DD/MM/YYYY') as \"To Date\", d.TotalDays as \"Total Days\", "
            + "d.PurposeOfVisit as \"Purpose Of Visit\", m.TransportModeCode || ' - ' || m.TransportModeName as \"Transport Mode\", "
            + "case when d.IsTravelDeskTicketBooking then 'Yes' else 'No' end as \"Ticket Booking\", d.Time as \"Time\", d.Class as \"Class\", "
            + "case when d.IsTravelDeskHotelBooking then 'Yes' else 'No' end as \"Hotel Booking\", w.CityName as \"Town\", "
            + "to_char(d.CheckInDate, 'DD/MM/YYYY') as \"Check In Date\", to_char(d.CheckOutDate, 'DD/MM/YYYY') as \"Check Out Date\", "
            + "d.CheckInTime as \"Check In Time\", d.NoOfDays as \"No Of Days\", r.EmployeeCode || ' - ' || r.EmployeeName as \"Reporting To\", "
            + "to_char(s.CreatedOn, 'DD/MM/YYYY') as \"Created On\", s.EmployeeID "
            + "from EMS_TourPlanSummary s join EMS_TourPlanDetail d on d.TourPlanSummaryID = s.TourPlanSummaryID join Employee e on e.EmployeeID = s.EmployeeID "
            + "left join City f on f.CityID = d.FromCityID left join City t on t.CityID = d.ToCityID left join City w on w.CityID = d.TownID "
            + "left join EMS_TransportModeMaster m on m.TransportModeID = d.TransportModeID left join Employee r on r.EmployeeID = s.ReportingTo ";

        public static DataSet GetTourPlan(Guid employeeID)
        {
            // Unnumbered plans are the employee's drafts, ordered by summary and then by the
            // line's from date.
            return Db.Query(kTourLines + "where s.EmployeeID = @p0 and s.TourPlanNo is null order by s.CreatedOn, d.FromDate", employeeID);
        }

        public static DataSet GetTourPlanSummary(Guid employeeID)
        {
            // Unlike the voucher summaries, no approval flag is checked: every numbered plan owned
            // by @p0 or reporting to @p0 is listed.
            return Db.Query("select s.TourPlanSummaryID, s.TourPlanNo as \"Tour Plan No\", " + kEmployeeName + ", to_char(s.ModifiedOn, 'DD/MM/YYYY') as \"Date\" "
                + "from EMS_TourPlanSummary s join Employee e on e.EmployeeID = s.EmployeeID where s.TourPlanNo is not null and (s.EmployeeID = @p0 or s.ReportingTo = @p0) "
                + "order by s.TourPlanNo", employeeID);
        }

        public static DataSet GetTourPlanDetailForTravelDesk(Guid summaryID)
        {
            // No status filter is applied, so every line of the plan comes back in from-date
            // order.
            return Db.Query(kTourLines + "where s.TourPlanSummaryID = @p0 order by d.FromDate", summaryID);
        }
        #endregion
    }
}
