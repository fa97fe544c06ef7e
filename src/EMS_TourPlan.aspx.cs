/*
 * Code-behind for the tour-plan page, which lists an employee's tour plans and lets a user add
 * trip legs to a plan and then give it a number. Page_Load checks the session and, on first load,
 * fills the master list from GetData into ViewState. On the input card, btnEmpChange picks the
 * employee and FillGridView loads that employee's rows into vsDataSet. btnADD validates the form
 * and saves a detail row, creating a summary row only when vsDataSet has none, inside one
 * transaction. btnSave then reads the summary ID from vsDataSet, builds a tour plan number and
 * returns to the list card.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class EMS_TourPlan : System.Web.UI.Page
{
    /// <summary>
    /// ViewState keys for the three properties below; each property reads and writes only its own
    /// key.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    private const string kDataSet = "vsDataSet";

    /// <summary>
    /// Holds a Guid across postbacks. The getter rebuilds the Guid from the stored value's string
    /// form and returns Guid.Empty when nothing is stored. ClearControl resets it to Guid.Empty.
    /// </summary>
    private Guid vsMasterID
    {
        get
        {
            if (ViewState[kMasterID] != null)
                return new Guid(ViewState[kMasterID].ToString());
            else
                return Guid.Empty;
        }
        set { ViewState[kMasterID] = value; }
    }

    /// <summary>
    /// Master list data kept in ViewState, so paging and rebinding reuse it without a new query.
    /// The `as` cast yields null for a missing key or for a stored value that is not a DataSet.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
                return ViewState[kMasterDataSet] as DataSet;
            else
                return null;
        }
        set { ViewState[kMasterDataSet] = value; }
    }

    /// <summary>
    /// Detail rows for the chosen employee, set by FillGridView. btnADD and btnSave read
    /// TourPlanSummaryID from row 0 of table 0, so whether a plan exists is decided from this
    /// cached set, not from a fresh query.
    /// </summary>
    private DataSet vsDataSet
    {
        get
        {
            if (ViewState[kDataSet] != null)
                return ViewState[kDataSet] as DataSet;
            else
                return null;
        }
        set { ViewState[kDataSet] = value; }
    }

    /// <summary>
    /// Runs on every request, before the control event handlers, so its per-request steps apply to
    /// every postback as well.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            #region Security

            // An empty CompanyName in the session sends the user to the login page.
            if (string.IsNullOrEmpty(CeaseFireLibrary.SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }

            // Rebuilt on every request because the Enter-key chain depends on the two booking
            // checkboxes. Posted checkbox values are loaded before Page_Load, so the chain follows
            // the state the user just submitted.
            SetCtrlFocus();
            // Hidden on each request, so a message shows only on the request that calls
            // MessageBox.Show.
            MessageBox.Visible = false;

            #endregion


            // First-load setup only. Later requests rely on ViewState for the grid data and
            // labels.
            if (!Page.IsPostBack)
            {
                string menuName = CeaseFireLibrary.Helper.GetMenuName("EXPENSE MANAGEMENT");
                string parentMenuName = CeaseFireLibrary.Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");

                // Both header labels are set only when a main menu name is found. Otherwise they
                // keep their markup text.
                if (!string.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = parentMenuName;
                }

                // Loads the master list before binding it. FillMasterGridView only reads
                // vsMasterDataSet and never queries.
                GetData();

                FillMasterGridView();
                Card(true);
                txtSearch.Focus();

            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }
    }

    #region Method

    /// <summary>
    /// Switches between the two cards: true shows the list and hides the input form, false does the
    /// reverse. Exactly one card is visible after the call.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            cardInput.Visible = !flag;
            cardList.Visible = flag;
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }

    /// <summary>
    /// Locks or unlocks the employee name box. It is locked after a detail is added so later legs
    /// stay under the same employee and summary.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtEmployeeName.Enabled = flag;
    }

    /// <summary>
    /// Turns the two day-count boxes on or off. They are filled by the date-change buttons rather
    /// than typed.
    /// </summary>
    private void Disable(bool flag)
    {
        txtTotalDays.Enabled = flag;
        txtNoOfDays.Enabled = flag;
    }

    /// <summary>
    /// Turns the ticket-booking fields (time and class) on or off, following the ticket checkbox.
    /// </summary>
    private void DisableTicketBooking(bool flag)
    {
        txtTime.Enabled = flag;
        ddlClass.Enabled = flag;
    }

    /// <summary>
    /// Turns the hotel-booking fields on or off, following the hotel checkbox.
    /// </summary>
    private void DisableHotelBooking(bool flag)
    {
        txtTown.Enabled = flag;
        txtCheckInDate.Enabled = flag;
        txtCheckOutDate.Enabled = flag;
        txtCheckInTime.Enabled = flag;
    }

    /// <summary>
    /// Fetches the tour plan summaries for the session employee. Helper.Search then filters them by
    /// txtSearch.Text, using the "Tour Plan No" and "Employee Name" columns. If the call throws,
    /// the error is shown and vsMasterDataSet keeps its earlier value.
    /// </summary>
    private void GetData()
    {
        try
        {
            vsMasterDataSet = CeaseFireLibrary.Helper.Search(CeaseFireLibrary.InformationManager.GetTourPlanSummary(CeaseFireLibrary.SessionManager.EmployeeID), txtSearch.Text, "Tour Plan No", "Employee Name");
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }
    }

    /// <summary>
    /// Reloads the detail grid for the employee in txtEmployeeName and replaces vsDataSet with the
    /// result. This fixes which summary ID btnADD and btnSave will use next. It is called after the
    /// employee is chosen and after each add, delete or failed save.
    /// </summary>
    private void FillGridView()
    {
        try
        {
            Guid employeeID = CeaseFireLibrary.PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));
            vsDataSet = CeaseFireLibrary.InformationManager.GetTourPlan(employeeID);

            // An empty or missing result binds null, so the grid clears instead of showing stale
            // rows. vsDataSet still holds what the query returned.
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                grdTransaction.DataSource = vsDataSet;
                grdTransaction.DataBind();
                txtFromCity.Focus();
            }
            else
            {
                grdTransaction.DataSource = null;
                grdTransaction.DataBind();
                txtFromCity.Focus();
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }
    }

    private void FillMasterGridView()
    {
        try
        {

            // Binds from the cached master set. A null or empty set binds null so the grid shows
            // no rows.
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                grdMasterView.DataSource = vsMasterDataSet;
                grdMasterView.DataBind();
                txtSearch.Focus();
            }

            else
            {
                grdMasterView.DataSource = null;
                grdMasterView.DataBind();
                txtSearch.Focus();
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }

    }

    /// <summary>
    /// Links each input to the next one for Enter-key movement. Each checkbox routes either into
    /// its own fields or past them, depending on whether it is checked. For example, with both
    /// boxes unchecked the chain goes from transport mode to the ticket box, then to the hotel box,
    /// then to htmlAdd.
    /// </summary>
    private void SetCtrlFocus()
    {
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtEmployeeName, txtFromCity);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtFromCity, txtToCity);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtToCity, txtFromDate);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtFromDate, txtToDate);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtToDate, txtPurposeOfVisit);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtPurposeOfVisit, txtTransportMode);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToChkBox(txtTransportMode, chkIsTravelDeskTicketBooking);
        if (chkIsTravelDeskTicketBooking.Checked)
        {
            CeaseFireLibrary.EnterKeyHelper.AddAttributesChkBoxToTxtBox(chkIsTravelDeskTicketBooking, txtTime);
            CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToddlist(txtTime, ddlClass);
        }
        else
        {
            CeaseFireLibrary.EnterKeyHelper.AddAttributesChkBoxToChkBox(chkIsTravelDeskTicketBooking, chkIsTravelDeskHotelBooking);
        }
        if (chkIsTravelDeskHotelBooking.Checked)
        {
            CeaseFireLibrary.EnterKeyHelper.AddAttributesChkBoxToTxtBox(chkIsTravelDeskHotelBooking, txtTown);
            CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtTown, txtCheckInDate);
            CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtCheckInDate, txtCheckInTime);
            CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtCheckInTime, txtCheckOutDate);
            CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtCheckOutDate, htmlAdd);
        }
        else
        {
            CeaseFireLibrary.EnterKeyHelper.AddAttributesChkBoxToHtmlButton(chkIsTravelDeskHotelBooking, htmlAdd);
        }
    }

    /// <summary>
    /// Full reset for a new plan. It clears the cached detail set and master ID and empties the
    /// employee name, so the next add starts a new summary.
    /// </summary>
    private void ClearControl()
    {
        htmlSave.Visible = true;
        vsMasterID = Guid.Empty;
        vsDataSet = null;
        txtEmployeeName.Text = string.Empty;
        ClearDetailControl();
        txtEmployeeName.Focus();
    }

    /// <summary>
    /// Clears only the leg fields and unchecks both booking boxes. The employee and vsDataSet are
    /// kept, so further legs attach to the same summary. ddlClass goes back to index 0, the entry
    /// btnADD treats as "no class selected".
    /// </summary>
    private void ClearDetailControl()
    {
        txtFromCity.Text = string.Empty;
        txtToCity.Text = string.Empty;
        txtFromDate.Text = string.Empty;
        txtToDate.Text = string.Empty;
        txtTotalDays.Text = string.Empty;
        txtPurposeOfVisit.Text = string.Empty;
        txtTransportMode.Text = string.Empty;
        chkIsTravelDeskTicketBooking.Checked = false;
        txtTime.Text = string.Empty;
        ddlClass.SelectedIndex = 0;
        chkIsTravelDeskHotelBooking.Checked = false;
        txtTown.Text = string.Empty;
        txtCheckInDate.Text = string.Empty;
        txtCheckInTime.Text = string.Empty;
        txtCheckOutDate.Text = string.Empty;
        txtNoOfDays.Text = string.Empty;
        txtFromCity.Focus();
    }

    #endregion

    #region Control Event

    /// <summary>
    /// Gives the current summary a number. It needs vsDataSet to hold at least one row, which
    /// btnADD and FillGridView provide. The counter fetch and GenerateTourPlan share one
    /// transaction, so the counter value and the numbered plan are committed together or not at
    /// all.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {

            Guid TourPlanSummaryID = Guid.Empty;
            // No detail rows means no summary to number, so the save stops here. The outer catch
            // shows the message.
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                TourPlanSummaryID = CeaseFireLibrary.GenericConversion.ConvertToGUID(vsDataSet.Tables[0].Rows[0]["TourPlanSummaryID"].ToString());
            }
            else
            {
                throw new Exception("There is no data to generate Tour Plan Number !");
            }


            System.Data.Common.DbTransaction cfTransaction = CeaseFireLibrary.TransactionManager.CreateTransaction();
            try
            {
                // The counter value is taken inside the transaction. An empty value rolls back and
                // aborts before any number is built.
                string autoNumber = CeaseFireLibrary.UniqueCounter.GetUniqeCounter(CeaseFireLibrary.CounterName.DisbursementNumber, cfTransaction);
                if (String.IsNullOrEmpty(autoNumber))
                {
                    if (cfTransaction != null && cfTransaction.Connection != null)
                    {
                        cfTransaction.Rollback();
                    }
                    throw new Exception("There is issue in generating Tour Plan Number !");
                }

                // The number is "EMST", then the current month and two-digit year, then the
                // session office code, then the counter value, joined with no separators.
                string number = "EMST" + DateTime.Now.ToString("MMyy") + CeaseFireLibrary.SessionManager.OfficeCode + autoNumber;
                bool flag = CeaseFireLibrary.TransactionManager.GenerateTourPlan(TourPlanSummaryID, CeaseFireLibrary.SessionManager.EmployeeID, number, cfTransaction);

                // On success the transaction commits before the UI reset. ClearControl, GetData
                // and FillMasterGridView then return the user to a refreshed list.
                if (flag)
                {
                    cfTransaction.Commit();
                    ClearControl();
                    DisableEnable(true);
                    GetData();
                    FillMasterGridView();
                    Card(true);
                    MessageBox.Show(Message.MessageType.Information, "Tour Plan Number: <b>" + number + " </b>is generated successfully !");
                }
                else
                {
                    if (cfTransaction != null && cfTransaction.Connection != null)
                    {
                        cfTransaction.Rollback();
                    }
                    throw new Exception("There is issue in generating Tour Plan Number !");
                }
            }
            catch (Exception err)
            {
                // Any failure in the transactional block rolls back while the connection is still
                // attached.
                if (cfTransaction != null && cfTransaction.Connection != null)
                {
                    cfTransaction.Rollback();
                }

                // Rebinding the detail grid is best-effort. Its own exceptions are swallowed so
                // the original error message is still shown.
                try
                {
                    FillGridView();
                }
                catch (Exception)
                {
                }
                MessageBox.Show(Message.MessageType.Error, err.Message);
                txtFromCity.Focus();
                return;
            }

        }

        catch (Exception err)
        {
            // Reached when no detail data exists or the transaction could not be created. The grid
            // is refreshed the same best-effort way before the message.
            try
            {
                FillGridView();
            }
            catch (Exception)
            {
            }
            MessageBox.Show(Message.MessageType.Error, err.Message);
            txtFromCity.Focus();
        }
    }

    /// <summary>
    /// Leaves the input card without saving. SetCtrlFocus is run again because ClearControl
    /// unchecked both booking boxes. The master grid is rebound from the cached set rather than
    /// queried again.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            SetCtrlFocus();
            FillMasterGridView();
            Card(true);
            txtSearch.Focus();
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }
    }

    /// <summary>
    /// Adds one leg to the plan. Fields are checked in a fixed order, and the first failure shows a
    /// message, focuses that field and returns before anything is written.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        try
        {

            // Each lookup below passes the code that Helper.GetCode extracts from the box text. A
            // result of Guid.Empty is treated as "not found".
            Guid employeeID = CeaseFireLibrary.PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));

            if (employeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Employee Name !");
                txtEmployeeName.Focus();
                return;
            }

            // An employee with no reporting person cannot be used, because the summary row stores
            // ReportingTo.
            Guid reportingTo = CeaseFireLibrary.PKMaster.GetReportToEmployeeID(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));

            if (reportingTo == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Reporting Person is not map with this PERSON !");
                txtEmployeeName.Focus();
                return;
            }

            Guid fromCityID = CeaseFireLibrary.PKMaster.GetCityID(CeaseFireLibrary.Helper.GetCode(txtFromCity.Text));

            if (fromCityID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check From City !");
                txtFromCity.Focus();
                return;
            }

            Guid toCityID = CeaseFireLibrary.PKMaster.GetCityID(CeaseFireLibrary.Helper.GetCode(txtToCity.Text));

            if (toCityID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check To City !");
                txtToCity.Focus();
                return;
            }

            // The town is looked up for every leg, but it is only required further down when hotel
            // booking is checked. Otherwise an empty result is stored as is.
            Guid townID = CeaseFireLibrary.PKMaster.GetCityID(CeaseFireLibrary.Helper.GetCode(txtTown.Text));

            if (string.IsNullOrEmpty(txtPurposeOfVisit.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Purpose of Visit!");
                txtPurposeOfVisit.Focus();
                return;
            }
            Guid transportModeID = CeaseFireLibrary.PKMaster.GetTransportModeID(CeaseFireLibrary.Helper.GetCode(txtTransportMode.Text));

            if (transportModeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Transport Mode!");
                txtTransportMode.Focus();
                return;
            }
            // The date checks treat a parsed date equal to DateTime.MinValue or DateTime.MaxValue
            // as unusable input.
            DateTime fromDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtFromDate.Text);

            if (fromDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check From Date !");

                txtFromDate.Focus();
                return;
            }
            if (fromDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Date !");
                txtFromDate.Focus();
                return;
            }
            // Helper.ValidateDateByCurrentDate rejects the from-date; the message shown states
            // that the date cannot be after today.
            if (CeaseFireLibrary.Helper.ValidateDateByCurrentDate(txtFromDate.Text) == false)
            {
                MessageBox.Show(Message.MessageType.Error, "Date can not be greater than today date !");
                txtFromDate.Focus();
                return;
            }

            DateTime toDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtToDate.Text);

            if (toDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check To Date !");
                txtToDate.Focus();
                return;
            }
            if (toDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check To Date !");
                txtToDate.Focus();
                return;
            }
            // The to-date is checked against the from-date through the helper, not with the
            // DateTime values parsed above.
            if (CeaseFireLibrary.Helper.ValidateFromDateAndTodate(txtFromDate.Text, txtToDate.Text) == false)
            {
                MessageBox.Show(Message.MessageType.Error, "To Date can not be less than From Date !");
                txtToDate.Focus();
                return;
            }
            // Both hotel dates are parsed for every leg, but they are only validated, and only
            // stored, when hotel booking is checked.
            DateTime checkInDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtCheckInDate.Text);
            DateTime checkOutDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtCheckOutDate.Text);

            if (chkIsTravelDeskTicketBooking.Checked)
            {
                if (string.IsNullOrEmpty(txtTime.Text))
                {
                    MessageBox.Show(Message.MessageType.Error, "Please check Time !");
                    txtTime.Focus();
                    return;
                }
                // Index 0 of ddlClass counts as no choice, so a class must be picked from a later
                // item.
                if (ddlClass.SelectedIndex == 0)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Select Class !");
                    ddlClass.Focus();
                    return;
                }
            }
            if (chkIsTravelDeskHotelBooking.Checked)
            {

                if (townID == Guid.Empty)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Town !");
                    txtTown.Focus();
                    return;
                }
                if (checkInDate.Date == DateTime.MinValue.Date)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Check-In Date !");
                    txtCheckInDate.Focus();
                    return;
                }
                if (checkInDate.Date == DateTime.MaxValue.Date)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Check-In Date !");
                    txtCheckInDate.Focus();
                    return;
                }
                // Check-in must fall within the trip, both ends included. For example, with From
                // 10th and To 12th, a check-in on the 12th passes and one on the 13th fails.
                if (!((checkInDate.Date >= fromDate.Date) && (checkInDate.Date <= toDate.Date)))
                {
                    MessageBox.Show(Message.MessageType.Error, "Check-In Date must be between From Date and To Date!");
                    txtCheckInDate.Focus();
                    return;
                }
                if (checkOutDate.Date == DateTime.MinValue.Date)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Check-Out Date !");
                    txtCheckOutDate.Focus();
                    return;
                }
                if (checkOutDate.Date == DateTime.MaxValue.Date)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Check-Out Date !");
                    txtCheckOutDate.Focus();
                    return;
                }
                // Check-out must not be before check-in, and the next test also keeps it within
                // the trip dates.
                if (CeaseFireLibrary.Helper.ValidateFromDateAndTodate(txtCheckInDate.Text, txtCheckOutDate.Text) == false)
                {
                    MessageBox.Show(Message.MessageType.Error, "Check-Out Date can not be less than Check-In Date !");
                    txtCheckOutDate.Focus();
                    return;
                }
                if (!((checkOutDate.Date >= fromDate.Date) && (checkOutDate.Date <= toDate.Date)))
                {
                    MessageBox.Show(Message.MessageType.Error, "Check-Out Date must be between From Date and To Date!");
                    txtCheckOutDate.Focus();
                    return;
                }
            }
            Guid tourPlanSummaryID = Guid.Empty;
            // An existing summary is reused when the cached detail set has a row. This is why the
            // employee box is locked after the first add.
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                tourPlanSummaryID = CeaseFireLibrary.GenericConversion.ConvertToGUID(vsDataSet.Tables[0].Rows[0]["TourPlanSummaryID"].ToString());
            }

            DataRow dr = null;
            // Only a first leg creates the summary. The new row starts with IsReportingApprove
            // false and CreatedOn set to the server time. When a summary is reused, dr stays null
            // and only the detail is saved.
            if (tourPlanSummaryID == Guid.Empty)
            {
                tourPlanSummaryID = Guid.NewGuid();

                dr = CeaseFireLibrary.TransactionManager.CreateDataRow("EMS_TourPlanSummary");
                dr["TourPlanSummaryID"] = tourPlanSummaryID;
                dr["EmployeeID"] = employeeID;
                dr["ReportingTo"] = reportingTo;
                dr["CreatedOn"] = DateTime.Now;
                dr["IsReportingApprove"] = false;
            }

            DataRow drDetail = CeaseFireLibrary.TransactionManager.CreateDataRow("EMS_TourPlanDetail");
            drDetail["TourPlanDetailID"] = Guid.NewGuid();
            drDetail["TourPlanSummaryID"] = tourPlanSummaryID;
            drDetail["FromCityID"] = fromCityID;
            drDetail["ToCityID"] = toCityID;
            drDetail["FromDate"] = fromDate;
            drDetail["ToDate"] = toDate;
            // TotalDays and NoOfDays come from the text boxes that btnToDateChange_Click and
            // btnCheckOutDateChange_Click fill, so the days are not recomputed from the dates
            // here.
            drDetail["TotalDays"] = CeaseFireLibrary.GenericConversion.ConvertToInt32(txtTotalDays.Text);
            drDetail["PurposeOfVisit"] = txtPurposeOfVisit.Text;
            drDetail["TransportModeID"] = transportModeID;
            // Time, Class, TownID and CheckInTime are stored whatever the checkbox states. Only
            // the two hotel dates are nulled when hotel booking is off.
            drDetail["IsTravelDeskTicketBooking"] = chkIsTravelDeskTicketBooking.Checked;
            drDetail["Time"] = txtTime.Text;
            drDetail["Class"] = ddlClass.SelectedValue.ToString();
            drDetail["IsTravelDeskHotelBooking"] = chkIsTravelDeskHotelBooking.Checked;
            drDetail["TownID"] = townID;
            // Without hotel booking the check-in and check-out dates are written as database nulls
            // rather than the parsed values.
            if (chkIsTravelDeskHotelBooking.Checked == false)
            {
                drDetail["CheckInDate"] = System.DBNull.Value;
                drDetail["CheckOutDate"] = System.DBNull.Value;
            }
            else
            {

                drDetail["CheckInDate"] = checkInDate;
                drDetail["CheckOutDate"] = checkOutDate;
            }

            drDetail["CheckInTime"] = txtCheckInTime.Text;
            drDetail["NoOfDays"] = CeaseFireLibrary.GenericConversion.ConvertToInt32(txtNoOfDays.Text);

            System.Data.Common.DbTransaction cfTransaction = CeaseFireLibrary.TransactionManager.CreateTransaction();
            try
            {

                // The summary is saved before the detail because the detail row carries its
                // TourPlanSummaryID. A false result from either save rolls back, so a new summary
                // is never committed without its first leg.
                if (dr != null && CeaseFireLibrary.TransactionManager.Save(dr, "EMS_TourPlanSummary", cfTransaction) == false)
                {
                    if (cfTransaction != null && cfTransaction.Connection != null)
                    {
                        cfTransaction.Rollback();
                    }
                    MessageBox.Show(Message.MessageType.Error, "Error in saving record !");
                    return;
                }


                if (CeaseFireLibrary.TransactionManager.Save(drDetail, "EMS_TourPlanDetail", cfTransaction) == false)
                {
                    if (cfTransaction != null && cfTransaction.Connection != null)
                    {
                        cfTransaction.Rollback();
                    }
                    MessageBox.Show(Message.MessageType.Error, "Error in saving record !");
                    return;
                }

                // After commit, FillGridView reloads vsDataSet so later adds find the summary ID.
                // DisableEnable(false) then locks the employee for the remaining legs.
                cfTransaction.Commit();
                MessageBox.Show(Message.MessageType.Information, "Record added successfully !");

                ClearDetailControl();
                SetCtrlFocus();
                FillGridView();
                DisableEnable(false);
                txtFromCity.Focus();
            }
            catch (Exception err)
            {
                if (cfTransaction != null && cfTransaction.Connection != null)
                {
                    cfTransaction.Rollback();
                }

                try
                {
                    FillGridView();
                }
                catch (Exception)
                {
                }
                MessageBox.Show(Message.MessageType.Error, err.Message);
                txtFromCity.Focus();
                return;
            }

        }
        catch (Exception err)
        {
            // Failures before the transaction, such as a lookup that throws, land here and show
            // the full exception text rather than only its message.
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }

    /// <summary>
    /// Hides cells 2, 3 and 23 in both header and data rows so the header stays aligned with the
    /// data. This assumes each row has at least 24 cells.
    /// </summary>
    protected void grdTransaction_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
                e.Row.Cells[3].Visible = false;
                e.Row.Cells[23].Visible = false;
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
            txtFromCity.Focus();
        }
    }

    /// <summary>
    /// Acts only on a Delete. The command name is matched case-insensitively, but the action
    /// depends on the LinkButton text being exactly "Delete". A source that is not a LinkButton, or
    /// an argument that is not a Guid, throws and is reported by the catch.
    /// </summary>
    protected void grdTransaction_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName.ToUpper() == "VIEW" || e.CommandName.ToUpper() == "DELETE" || e.CommandName.ToUpper() == "EDIT" || e.CommandName.ToUpper() == "UPDATE")
            {
                string commandName = ((LinkButton)e.CommandSource).Text;

                if (commandName == "Delete")
                {
                    // The delete builds a row holding only the detail key and runs without a
                    // transaction. The summary row is left in place.
                    Guid tourPlanDetailID = new Guid(e.CommandArgument.ToString());
                    DataRow dr = CeaseFireLibrary.TransactionManager.CreateDataRow("EMS_TourPlanDetail");
                    dr["TourPlanDetailID"] = tourPlanDetailID;

                    // After a successful delete the grid and vsDataSet are reloaded, so later adds
                    // see the remaining rows.
                    if (CeaseFireLibrary.TransactionManager.Delete(dr, "EMS_TourPlanDetail"))
                    {
                        MessageBox.Show(Message.MessageType.Information, "Record deleted successfully !");
                        FillGridView();
                        SetCtrlFocus();
                        txtFromCity.Focus();
                    }
                    else
                    {
                        MessageBox.Show(Message.MessageType.Error, "Please contact to administrator !");
                        txtFromCity.Focus();
                    }
                }
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
            txtFromCity.Focus();
        }
    }

    protected void grdTransaction_RowDeleted(object sender, GridViewDeletedEventArgs e)
    {

    }

    /// <summary>
    /// Handling RowDeleting stops GridView from throwing when a Delete command fires on a grid
    /// bound without a data source control. The deletion itself is done in
    /// grdTransaction_RowCommand.
    /// </summary>
    protected void grdTransaction_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }

    /// <summary>
    /// Paging rebinds from the cached master set. If that set is null, the page index is left
    /// unchanged.
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                FillMasterGridView();
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }
    }

    /// <summary>
    /// Hides cell 1 in header and data rows alike so the columns stay aligned.
    /// </summary>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[1].Visible = false;
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }
    }

    /// <summary>
    /// Runs the summary query again with the current search text, then rebinds the master grid.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            GetData();
            FillMasterGridView();
            txtSearch.Focus();

        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }

    }

    /// <summary>
    /// Opens a blank input card. The employee box is enabled, the computed day boxes and both
    /// booking field groups are disabled, and the travel-desk panel stays hidden until its checkbox
    /// is ticked.
    /// </summary>
    protected void btnAddTour_Click(object sender, EventArgs e)
    {
        try
        {
            Card(false);
            DisableEnable(true);
            Disable(false);
            DisableTicketBooking(false);
            DisableHotelBooking(false);
            divTravelDesk.Visible = false;
            htmlSave.Visible = true;
            txtEmployeeName.Focus();
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
        }
    }

    /// <summary>
    /// Confirms the chosen employee. An empty name or the text "NOT FOUND" (any letter case) is
    /// rejected before any lookup.
    /// </summary>
    protected void btnEmpChange_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(txtEmployeeName.Text) || txtEmployeeName.Text.ToUpper() == "NOT FOUND")
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Employee Name");
                txtEmployeeName.Focus();
            }
            else
            {
                txtEmployeeName.Enabled = false;
                FillGridView();
                txtFromCity.Focus();


                // If the employee has no reporting person, the name box is unlocked again so
                // another employee can be picked.
                Guid reportingTo = CeaseFireLibrary.PKMaster.GetReportToEmployeeID(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));

                if (reportingTo == Guid.Empty)
                {
                    MessageBox.Show(Message.MessageType.Error, "Reporting Person is not map with this PERSON !");
                    txtEmployeeName.Enabled = true;
                    txtEmployeeName.Focus();
                    return;
                }

                txtEmployeeName.Enabled = false;
                FillGridView();
                txtFromCity.Focus();
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }

    /// <summary>
    /// Works out the trip length, counting both end dates. For example, From 10th and To 12th gives
    /// a 2-day span plus 1, so 3.
    /// </summary>
    protected void btnToDateChange_Click(object sender, EventArgs e)
    {
        try
        {
            DateTime fromDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtFromDate.Text);
            if (fromDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check From Date !");
                txtFromDate.Focus();
                return;
            }
            if (fromDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check From Date !");
                txtFromDate.Focus();
                return;
            }
            // The from-date faces the same today check as in btnADD, so the days are only computed
            // for dates btnADD would accept.
            if (CeaseFireLibrary.Helper.ValidateDateByCurrentDate(txtFromDate.Text) == false)
            {
                MessageBox.Show(Message.MessageType.Error, "From Date can not be greater than today date !");
                txtFromDate.Focus();
                return;
            }

            DateTime toDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtToDate.Text);

            if (toDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check To Date !");
                txtToDate.Focus();
                return;
            }
            if (toDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check To Date !");
                txtToDate.Focus();
                return;
            }
            if (CeaseFireLibrary.Helper.ValidateFromDateAndTodate(txtFromDate.Text, txtToDate.Text) == false)
            {
                MessageBox.Show(Message.MessageType.Error, "To Date must be greater Start Date !");
                txtToDate.Focus();
                return;
            }
            // The +1 makes a same-day trip count as 1 day. Days takes whole days only, so any
            // time-of-day part of the parsed values is dropped.
            TimeSpan result = toDate - fromDate;
            txtTotalDays.Text = (result.Days + 1).ToString();
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }

    /// <summary>
    /// Works out the hotel stay in days, counting both end dates. For example, check-in 5th and
    /// check-out 7th gives 3.
    /// </summary>
    protected void btnCheckOutDateChange_Click(object sender, EventArgs e)
    {
        try
        {
            DateTime checkInDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtCheckInDate.Text);
            if (checkInDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Check In Date !");
                txtCheckInDate.Focus();
                return;
            }
            if (checkInDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Check In Date !");
                txtCheckInDate.Focus();
                return;
            }
            // Unlike the trip's from-date, a check-in earlier than today is rejected here. btnADD
            // does not repeat this check.
            if (checkInDate.Date < DateTime.Now.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Check In Date can not be less than today date !");
                txtCheckInDate.Focus();
                return;
            }

            DateTime checkOutDate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtCheckOutDate.Text);

            if (checkOutDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Check Out Date !");
                txtCheckOutDate.Focus();
                return;
            }
            if (checkOutDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Check Out Date  !");
                txtCheckOutDate.Focus();
                return;
            }
            if (CeaseFireLibrary.Helper.ValidateFromDateAndTodate(txtCheckInDate.Text, txtCheckOutDate.Text) == false)
            {
                MessageBox.Show(Message.MessageType.Error, "Check Out Date  must be greater Check In Date !");
                txtCheckOutDate.Focus();
                return;
            }
            TimeSpan result = checkOutDate - checkInDate;
            txtNoOfDays.Text = (result.Days + 1).ToString();
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }
    /// <summary>
    /// Enables the ticket fields when the box is ticked and moves focus to the time box. When
    /// unticked it disables them and moves focus to the hotel checkbox, matching the Enter-key
    /// chain from SetCtrlFocus.
    /// </summary>
    protected void chkIsTravelDeskTicketBooking_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (chkIsTravelDeskTicketBooking.Checked)
            {
                DisableTicketBooking(true);
                txtTime.Focus();
            }
            else
            {
                DisableTicketBooking(false);
                chkIsTravelDeskHotelBooking.Focus();
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }

    /// <summary>
    /// Enables the hotel fields and moves focus to the town box when ticked. When unticked it
    /// disables them and moves focus to the add button.
    /// </summary>
    protected void chkIsTravelDeskHotelBooking_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (chkIsTravelDeskHotelBooking.Checked)
            {
                DisableHotelBooking(true);
                txtTown.Focus();
            }
            else
            {
                DisableHotelBooking(false);
                btnADD.Focus();
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }

    /// <summary>
    /// Shows or hides the travel-desk panel that holds both booking checkboxes. Hiding it does not
    /// uncheck them, so btnADD still validates whatever they hold.
    /// </summary>
    protected void chkIsNeedTravelDeskHelp_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (chkIsNeedTravelDeskHelp.Checked)
            {
                divTravelDesk.Visible = true;
                chkIsTravelDeskTicketBooking.Focus();
            }
            else
            {
                divTravelDesk.Visible = false;
                btnADD.Focus();
            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.ToString());
        }
    }
    #endregion
}
