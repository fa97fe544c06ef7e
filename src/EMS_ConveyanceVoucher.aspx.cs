/*
 * Runs a web form where a user records conveyance claim lines for an employee and then turns those
 * lines into a numbered voucher. On first load it lists the signed-in employee's voucher
 * summaries. "Add Conveyance" switches to the input card, and picking an employee loads that
 * employee's open detail rows. Each Add validates the inputs, computes payable kilometres and
 * amounts, and saves a detail row, plus a new summary row when none is open, inside one
 * transaction. Save takes the summary ID from the loaded rows, draws a counter value and assigns
 * the voucher number in another transaction. State is kept between postbacks in ViewState: the
 * list dataset, the detail dataset and a master ID.
 */
#region NameSpaces
using Microsoft.VisualBasic;
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CeaseFireLibrary;
using AjaxControlToolkit;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.IO;
using System.Security.Cryptography;

#endregion

public partial class EMS_ConveyanceVoucher : System.Web.UI.Page
{
    #region Declartion

    /// <summary>
    /// ViewState keys behind the three properties below, so their values survive postbacks of this
    /// page.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    private const string kDataSet = "vsDataSet";

    #endregion

    #region Properties

    /// <summary>
    /// Stored as a Guid, read back by parsing its string form; yields Guid.Empty when nothing has
    /// been stored yet.
    /// </summary>
    private System.Guid vsMasterID
    {
        get
        {
            if (ViewState[kMasterID] != null)
            {
                return new System.Guid(ViewState[kMasterID].ToString());
            }
            return System.Guid.Empty;
        }

        set { ViewState[kMasterID] = value; }
    }

    /// <summary>
    /// Cached result of GetData for the list card; FillMasterGridView and paging bind from it
    /// without querying again. Null until GetData runs, or if the stored object is not a DataSet.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
            {
                return ViewState[kMasterDataSet] as DataSet;
            }
            return null;
        }

        set { ViewState[kMasterDataSet] = value; }
    }

    /// <summary>
    /// Detail rows of the selected employee as last loaded by FillGridView; the first row's
    /// ConveyanceVoucherSummaryID is what Add reuses for new lines and what Save numbers.
    /// </summary>
    private DataSet vsDataSet
    {
        get
        {
            if (ViewState[kDataSet] != null)
            {
                return ViewState[kDataSet] as DataSet;
            }
            return null;
        }

        set { ViewState[kDataSet] = value; }
    }

    #endregion

    #region Page Events

    #region PageLoad
    /// <summary>
    /// Runs on every request: enforces a session company, rewires Enter-key navigation and hides
    /// the previous message; header labels, list data and the list card are set up only on the
    /// first request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Multipart encoding is required for the fuBill upload to carry file content in the
            // post.
            Page.Form.Attributes.Add("enctype", "multipart/form-data");
            if (String.IsNullOrEmpty(SessionManager.CompanyName))
            {
                // A session without a company name is treated as not logged in.
                Response.Redirect("~/LogIn.aspx");
            }
            SetCtrlFocus();
            MessageBox.Visible = false;
            if (!Page.IsPostBack)
            {
                // Header labels keep their markup text when no menu name is found.
                string menuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                string menuParentName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                if (!String.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = menuParentName;
                }
                GetData();
                FillMasterGridView();
                Card(true);
                txtSearch.Focus();
            }
        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }

    /// <summary>
    /// True shows the list card and hides the input card; false does the reverse, so exactly one of
    /// the two is visible.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            cardInput.Visible = !flag;
            cardList.Visible = flag;
        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.ToString()); }
    }

    /// <summary>
    /// Locks or unlocks the employee box; after a line is saved it is locked so further lines go to
    /// the same employee and summary.
    /// </summary>
    void DisableEnable(bool flag)
    {
        txtEmployeeName.Enabled = flag;
    }

    /// <summary>
    /// Called with false to make the computed fields read-only; btnTransportModeChange_Click fills
    /// them and Add recomputes them from the inputs.
    /// </summary>
    private void Disable(bool flag)
    {
        txtDistanceBetweenOfficeHome.Enabled = flag;
        txtLessKmfromResiToOffice.Enabled = flag;
        txtRateKm.Enabled = flag;
        txtNetKmPayable.Enabled = flag;
        txtAmountClaimed.Enabled = flag;
        txtUserClaimed.Enabled = flag;
    }

    /// <summary>
    /// Shows or hides the bill inputs; btnTransportModeChange_Click passes the transport mode's
    /// bill-required flag.
    /// </summary>
    private void DivBill(bool flag)
    {
        divBill.Visible = flag;
    }
    #endregion

    #region GetData
    /// <summary>
    /// Loads summaries for the session employee and filters them by the search text over the
    /// "Voucher No" and "Employee Name" columns; only stores the result, so callers follow with
    /// FillMasterGridView to show it.
    /// </summary>
    private void GetData()
    {
        try
        {
            vsMasterDataSet = Helper.Search(InformationManager.GetConveyanceVoucherSummary(SessionManager.EmployeeID), txtSearch.Text, "Voucher No", "Employee Name");
            
        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }
    #endregion

    /// <summary>
    /// Resolves the employee from the name box, replaces vsDataSet with that employee's detail rows
    /// and binds them; with no rows it binds null so the grid is emptied. Because vsDataSet is
    /// replaced each time, the summary ID used by Add and Save follows the latest load.
    /// </summary>
    private void FillGridView()
    {
        try
        {
            Guid employeeID = PKMaster.GetEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            vsDataSet = InformationManager.GetConveyanceVoucher(employeeID);
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                grdTransaction.DataSource = vsDataSet;
                grdTransaction.DataBind();
                ddlStartPoint.Focus();
            }
            else
            {
                grdTransaction.DataSource = null;
                grdTransaction.DataBind();
                ddlStartPoint.Focus();
            }
        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }

    /// <summary>
    /// Binds only from the cached vsMasterDataSet; an empty or missing dataset binds null, which
    /// clears the grid.
    /// </summary>
    private void FillMasterGridView()
    {
        try
        {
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
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }

    /// <summary>
    /// Wires Enter-key movement through the input fields, ending on the Add button. The distance
    /// box is in the chain only while enabled, so this must run again whenever its enabled state
    /// changes.
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToddlist(txtEmployeeName, ddlStartPoint);
        EnterKeyHelper.AddAttributesddlToddl(ddlStartPoint, ddlEndPoint);
        if (txtDistanceBetweenOfficeHome.Enabled)
        {
            EnterKeyHelper.AddAttributesddlistToTxtBox(ddlEndPoint, txtDistanceBetweenOfficeHome);
            EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtDistanceBetweenOfficeHome, txtDate);
        }
        else
        {
            EnterKeyHelper.AddAttributesddlistToTxtBox(ddlEndPoint, txtDate);
        }

        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtDate, txtCity);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtCity, txtFromPlace);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtFromPlace, txtToPlace);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtToPlace, txtPurposeOfVisit);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtPurposeOfVisit, txtTransportMode);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtTransportMode, txtTotalKm);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtTotalKm, txtBillNo);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtBillNo, txtBillDate);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtBillDate, txtBillAmount);

        EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtBillAmount, htmlAdd);
      
    }

    /// <summary>
    /// Resets the whole input card, including the employee and vsDataSet; with vsDataSet cleared,
    /// the next Add creates a new summary unless an employee is loaded again.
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
    /// Clears only the line inputs and keeps the employee and loaded rows, so consecutive Adds stay
    /// on the same summary. Index 0 on both lists sets start and end to the same position.
    /// </summary>
    private void ClearDetailControl()
    {
        ddlStartPoint.SelectedIndex = 0;
        ddlEndPoint.SelectedIndex = 0;
        txtDistanceBetweenOfficeHome.Text = string.Empty;
        txtDate.Text = string.Empty;
        txtCity.Text = string.Empty;
        txtFromPlace.Text = string.Empty;
        txtToPlace.Text = string.Empty;
        txtPurposeOfVisit.Text = string.Empty;
        txtTransportMode.Text = string.Empty;
        txtTotalKm.Text = string.Empty;
        txtLessKmfromResiToOffice.Text = string.Empty;
        txtRateKm.Text = string.Empty;
        txtNetKmPayable.Text = string.Empty;
        txtAmountClaimed.Text = string.Empty;
        txtUserClaimed.Text = string.Empty;
        txtBillNo.Text = string.Empty;
        txtBillDate.Text = string.Empty;
        txtBillAmount.Text = string.Empty;
        txtRemarks.Text = string.Empty;
        ddlStartPoint.Focus();
    }

    #endregion

    #region save


    #region Save

    /// <summary>
    /// Numbers the open summary: it needs loaded detail rows, takes the summary ID from the first
    /// one, draws a counter value, composes the number and generates the voucher in one
    /// transaction. On success the form resets to the list card. On failure it rolls back, reloads
    /// the detail grid and shows the error.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {

            Guid conveyanceVoucherSummaryID = Guid.Empty;
            // Without loaded rows there is no summary to number; the exception is caught by the
            // outer handler below.
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                conveyanceVoucherSummaryID = GenericConversion.ConvertToGUID(vsDataSet.Tables[0].Rows[0]["ConveyanceVoucherSummaryID"].ToString());
            }
            else
            {
                throw new Exception("There is no data to generate Conveyance Voucher Number !");
            }

            // The counter read and the voucher update both receive this transaction, so they
            // commit or roll back together.
            DbTransaction trans = TransactionManager.CreateTransaction();

            try
            {
                // An empty counter value aborts before anything is written.
                string strCVNumber = UniqueCounter.GetUniqeCounter(CounterName.NumberForConveyance, trans);
                if (String.IsNullOrEmpty(strCVNumber))
                {
                    if (trans != null && trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                    throw new Exception("There is issue in generating Conveyance Voucher Number !");
                }

              
                // The number is "EMS", then the two-digit month and two-digit year, then the
                // session office code, then the counter string.
                string finalConveyanceNumber = "EMS" + DateTime.Now.ToString("MMyy") + SessionManager.OfficeCode + strCVNumber;

                 bool result = TransactionManager.GenerateConveyanceVoucher(conveyanceVoucherSummaryID, SessionManager.EmployeeID,finalConveyanceNumber, trans);
                if (result)
                {
                    trans.Commit();
                    // GetData must run before FillMasterGridView, because the fill only reads the
                    // cached dataset; this makes the new voucher show in the list.
                    ClearControl();
                    DisableEnable(true);
                    GetData();
                    FillMasterGridView();
                    Card(true);
                    MessageBox.Show(Message.MessageType.Information, "Conveyance Voucher Number: <b>" + finalConveyanceNumber + " </b>is generated successfully !");
                    
                }
                else
                {
                    if (trans != null && trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                    throw new Exception("There is issue in generating Conveyance Voucher Number !");
                }

            }
            catch (Exception err)
            {
                // A DbTransaction whose Connection is null has already completed, so rollback is
                // attempted only while it is still open.
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                try
                {
                    // Reloading the grid keeps the user's lines visible; any error from the reload
                    // is dropped so the original message is the one shown.
                    FillGridView();
                }
                catch (Exception)
                {

                }
                MessageBox.Show(Message.MessageType.Error, err.Message);
                ddlStartPoint.Focus();
                // Returning here keeps the outer catch from handling the same failure a second
                // time.
                return;
            }

        }
        catch (Exception err)
        {
            // Reached for errors raised before the transaction exists, such as having no loaded
            // rows.
            try
            {
                FillGridView();
            }
            catch (Exception)
            {

            }
            MessageBox.Show(Message.MessageType.Error, err.Message);
            ddlStartPoint.Focus();
        }
    }

    #endregion

    #endregion

    #region Cancel

    /// <summary>
    /// Returns to the list card; the list is rebound from the cached dataset, not queried again.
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
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }
    #endregion


    #region Add
    /// <summary>
    /// Adds one claim line. Checks run in order and the first failure shows a message, focuses the
    /// field and returns without saving. It then computes the amounts, builds a summary row when no
    /// summary is open, builds the detail row, stores any uploaded bill image, and saves both rows
    /// in one transaction.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        try
        {

            // Based on the grid as it stands before this add; a successful save below shows the
            // Save button again.
            if (grdTransaction.Rows.Count > 0)
            {
                htmlSave.Visible = true;
            }
            else
            {
                htmlSave.Visible = false;
            }

            // The employee must resolve to an ID and have a reporting person mapped, and the
            // session must carry a reporting employee; otherwise nothing is saved.
            Guid employeeID = PKMaster.GetEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (employeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Employee Name !");
                txtEmployeeName.Focus();
                return;
            }
            Guid reportingEmpID = PKMaster.GetReportToEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (reportingEmpID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Reporting Person is not map with this PERSON !");
                txtEmployeeName.Focus();
                return;
            }

            if (SessionManager.ReportingEmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Reporting Employee !");
                txtEmployeeName.Focus();
                return;
            }




            // A date equal to DateTime.MinValue or MaxValue is rejected, and so is a date after
            // today.
            DateTime date = GenericConversion.ConvertToDateTime(txtDate.Text);

            if (date.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Date !");
                txtDate.Focus();
                return;
            }
            if (date.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Date !");
                txtDate.Focus();
                return;
            }
            if (!Helper.ValidateDateByCurrentDate(txtDate.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Date can not be greater than today date !");
                txtDate.Focus();
                return;
            }

            // A distance is required only when start and end differ; when they match,
            // ddlEndPoint_TextChanged sets the box to "0.0" and disables it.
            double distance= GenericConversion.ConvertToDouble(txtDistanceBetweenOfficeHome.Text);
            if (ddlStartPoint.SelectedIndex != ddlEndPoint.SelectedIndex)
            {
                if (distance <= 0 || string.IsNullOrEmpty(txtDistanceBetweenOfficeHome.Text))
                {
                    MessageBox.Show(Message.MessageType.Error, "Please check Distance Between Office & Home!");
                    txtDistanceBetweenOfficeHome.Focus();
                    return;
                }
            }
            // The city text must resolve to an ID through its code.
            Guid cityID = PKMaster.GetCityID(Helper.GetCode(txtCity.Text));
            if (cityID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check City!");
                txtFromPlace.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtFromPlace.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please check From Place!");
                txtFromPlace.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtToPlace.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please check To Place!");
                txtToPlace.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtPurposeOfVisit.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Purpose of Visit!");
                txtPurposeOfVisit.Focus();
                return;
            }
            // A purpose of "OTHER", in any case, also requires remarks.
            if (txtPurposeOfVisit.Text.ToUpper() == "OTHER")
            {
                if (string.IsNullOrEmpty(txtRemarks.Text))
                {
                    MessageBox.Show(Message.MessageType.Error, "Please check Remarks!");
                    txtRemarks.Focus();
                    return;

                }
            }

            Guid transportModeID = PKMaster.GetTransportModeID(Helper.GetCode(txtTransportMode.Text));
            if (transportModeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Transport Mode!");
                txtTransportMode.Focus();
                return;
            }
            
            double totalKM = GenericConversion.ConvertToDouble(txtTotalKm.Text);            
            bool IsBillRequired = false;
            // The rate is looked up again here and written into txtRateKm, which the calculation
            // below reads. If the lookup returns no rows, the box keeps its current text and no
            // bill is required. A "PUBLIC" transport type requires a positive total km.
            DataSet result = InformationManager.GetTransportModeWiseRatePerKM(Helper.GetCode(txtTransportMode.Text));
            if (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                txtRateKm.Text = result.Tables[0].Rows[0]["RatePerKm"].ToString();
                IsBillRequired = GenericConversion.ConvertToBoolean(result.Tables[0].Rows[0]["IsBillRequired"].ToString());
                if (result.Tables[0].Rows[0]["TransportType"].ToString().ToUpper() == "PUBLIC")
                {
                    if (totalKM <= 0 || string.IsNullOrEmpty(txtTotalKm.Text))
                    {
                        MessageBox.Show(Message.MessageType.Error, "Please check Total Km!");
                        txtTotalKm.Focus();
                        return;
                    }
                }
            }
            // Parsed before the bill check so it can be stored later; it is stored only when a
            // bill is required.
            DateTime billDate = GenericConversion.ConvertToDateTime(txtBillDate.Text);

            if (IsBillRequired==true)
            {

                // A bill number needs at least two characters: a letter or digit first, then
                // letters, digits, whitespace or . ? , ' ; : ! -. For example "A1" passes, while
                // "-12" fails on its first character.
                if (string.IsNullOrEmpty(txtBillNo.Text) || txtBillNo.Text.ToString().Length < 2 || !Regex.IsMatch(txtBillNo.Text, @"^[a-zA-Z0-9][a-zA-Z0-9\s.\?\,\'\;\:\!\-]+$"))
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Bill No !");
                    txtBillNo.Focus();
                    return;
                }

                // A required bill also needs a positive amount, a parseable bill date that is not
                // after today, and an attached scan.
                double BillAmount = GenericConversion.ConvertToDouble(txtBillAmount.Text);
                if (BillAmount <= 0)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Bill Amount !");
                    txtBillAmount.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtBillDate.Text))
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Bill Date !");
                    txtBillDate.Focus();
                    return;
                }
                if (billDate.Date == DateTime.MinValue.Date)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Bill Date !");
                    txtBillDate.Focus();
                    return;
                }
                if (billDate.Date == DateTime.MaxValue.Date)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check Bill Date !");
                    txtBillDate.Focus();
                    return;
                }
                if (!Helper.ValidateDateByCurrentDate(txtBillDate.Text))
                {
                    MessageBox.Show(Message.MessageType.Error, "Bill Date can not be greater than today date !");
                    txtBillDate.Focus();
                    return;
                }


                if (!fuBill.HasFile)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Upload Bill Scan Copy !");
                    fuBill.Focus();
                    return;
                }
            }


            // Capping the home–office distance at the total keeps Less from going negative: a
            // distance of 30 with a total of 25 is stored as 25, giving a Less of 0.
            if (distance > totalKM)
            {
                distance = totalKM;
            }
            double lessKM;
            double RatePerKM;
            double NetKmPayble;
            double AmountClaimed;
            double UserClaimed;

            // Worked case: total 25 km, distance 10, rate 3 gives Less 15, NetKmPayable 45,
            // AmountClaimed 45 and UserClaimed 75 (the full 25 × 3). An empty total stores every
            // amount as 0.
            if (!string.IsNullOrEmpty(txtTotalKm.Text))
            {
                lessKM = totalKM - distance;
                RatePerKM = GenericConversion.ConvertToDouble(txtRateKm.Text);
                NetKmPayble = lessKM * RatePerKM;
                AmountClaimed = NetKmPayble;
                UserClaimed = totalKM * RatePerKM;
            }
            else
            {
                NetKmPayble = AmountClaimed = UserClaimed = lessKM = RatePerKM = 0.00;

            }

            #region Summary
            // Reuses the open summary from the loaded rows. Otherwise a new summary row is built
            // with a fresh ID, the reporting person and approval set to false; only a new summary
            // is saved below.
            Guid summaryID = Guid.Empty;
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                summaryID = GenericConversion.ConvertToGUID(vsDataSet.Tables[0].Rows[0]["ConveyanceVoucherSummaryID"].ToString());
            }
            DataRow ConveyanceVoucherSummary = null;
            if (summaryID == Guid.Empty)
            {
                summaryID=Guid.NewGuid();
                ConveyanceVoucherSummary = TransactionManager.CreateDataRow("EMS_ConveyanceVoucherSummary");
                ConveyanceVoucherSummary["ConveyanceVoucherSummaryID"] =summaryID;
                ConveyanceVoucherSummary["EmployeeID"] = employeeID;
                ConveyanceVoucherSummary["ReportingTo"] = reportingEmpID;                       
                ConveyanceVoucherSummary["CreatedOn"] = DateTime.Now;
                ConveyanceVoucherSummary["IsReportingApprove"] = false;

            }
            #endregion

            #region detail
            // Start and end are stored as upper-cased selected values. BillNo and BillAmount are
            // stored as entered whether or not a bill is required.
            DataRow ConveyanceVoucherDetail = TransactionManager.CreateDataRow("EMS_ConveyanceVoucherDetail");
            ConveyanceVoucherDetail["ConveyanceVoucherDetailID"] = Guid.NewGuid();
            ConveyanceVoucherDetail["ConveyanceVoucherSummaryID"] = summaryID;
            ConveyanceVoucherDetail["StartPoint"] = ddlStartPoint.SelectedValue.ToUpper();
            ConveyanceVoucherDetail["EndPoint"] = ddlEndPoint.SelectedValue.ToUpper();

            ConveyanceVoucherDetail["DistanceBetweenOfficeHome"] =distance;
            ConveyanceVoucherDetail["Date"] = date;
            ConveyanceVoucherDetail["CityID"] = cityID;
            ConveyanceVoucherDetail["FromPlace"] = txtFromPlace.Text;
            ConveyanceVoucherDetail["ToPlace"] = txtToPlace.Text;
            ConveyanceVoucherDetail["PurposeOfVisit"] = txtPurposeOfVisit.Text;

            ConveyanceVoucherDetail["TransportModeID"] = transportModeID;
            ConveyanceVoucherDetail["TotalKm"] = totalKM;
            ConveyanceVoucherDetail["Less"] = lessKM;


            ConveyanceVoucherDetail["RatePerKm"] = RatePerKM;
            ConveyanceVoucherDetail["NetKmPayable"] = NetKmPayble;
            ConveyanceVoucherDetail["AmountClaimed"] = AmountClaimed;
            ConveyanceVoucherDetail["UserClaimed"] =UserClaimed;
            ConveyanceVoucherDetail["IsReportingApprove"] = false;

            ConveyanceVoucherDetail["BillNo"] = txtBillNo.Text;
            if (IsBillRequired == true)
            {
                ConveyanceVoucherDetail["BillDate"] = billDate;
                
            }
            ConveyanceVoucherDetail["BillAmount"] = txtBillAmount.Text;
            string DocumentPath = null;
            // Only .jpeg, .jpg or .png (checked case-insensitively) are stored. They go into the
            // BillPath folder under the application root, which is created on first use. A missing
            // BillPath setting or any other extension stops the add before anything is saved.
            if (fuBill.HasFile && (Path.GetExtension(fuBill.FileName.ToString()).ToLower() == ".jpeg" || Path.GetExtension(fuBill.FileName.ToString()).ToLower() == ".jpg" || Path.GetExtension(fuBill.FileName.ToString()).ToLower() == ".png"))
            {
                if (System.Configuration.ConfigurationManager.AppSettings["BillPath"] == null)
                {
                    MessageBox.Show(Message.MessageType.Error, "Image Path missing in configuration !");
                    return;
                }
             
                string strFileName = Path.GetFileName(fuBill.PostedFile.FileName);
                string strFilePath = System.Configuration.ConfigurationManager.AppSettings["BillPath"].ToString();
                string strDirectoryPath = Server.MapPath("~") + "\\" + strFilePath;
                if (!Directory.Exists(strDirectoryPath))
                {
                    Directory.CreateDirectory(strDirectoryPath);
                }
                // The timestamp prefix separates same-named uploads made at different seconds.
                string modFileName = DateTime.Now.ToString("ddMMMyyyHHmmss") + "_" + strFileName;
                string strTargetPath = strDirectoryPath + "\\" + modFileName;
                fuBill.SaveAs(strTargetPath);
                // Stored as an application-relative "~/" path with forward slashes, not the
                // physical path used for saving.
                DocumentPath =  "~/" + strFilePath + "/" + modFileName;

            }
            else if (fuBill.HasFile)
            {
                MessageBox.Show(Message.MessageType.Error, "Ony JPG/JPEG/PNG allowed !");
                return;
            }
            // With no stored image, the column receives DBNull rather than a null reference.
            ConveyanceVoucherDetail["DocumentPath"] = (object)DocumentPath ?? DBNull.Value;
            ConveyanceVoucherDetail["Remarks"] = txtRemarks.Text;



            #endregion



            // The summary (when new) and the detail row share this transaction; if either save
            // returns false, the transaction is rolled back and nothing is written.
            DbTransaction trans = TransactionManager.CreateTransaction();

            try
            {
                if (ConveyanceVoucherSummary != null)
                {
                    if (!TransactionManager.Save(ConveyanceVoucherSummary, "EMS_ConveyanceVoucherSummary", trans))
                    {
                        if (trans != null && trans.Connection != null)
                        {
                            trans.Rollback();
                        }
                        MessageBox.Show(Message.MessageType.Error, "Error in saving record !");
                        return;
                    }
                }

                if (!TransactionManager.Save(ConveyanceVoucherDetail, "EMS_ConveyanceVoucherDetail", trans))
                {
                    if (trans != null && trans.Connection != null)
                    {
                        trans.Rollback();
                    }
                    MessageBox.Show(Message.MessageType.Error, "Error in saving record !");
                    return;
                }

                

                trans.Commit();
                MessageBox.Show(Message.MessageType.Information, "Record added successfully !");
                ClearDetailControl();
                SetCtrlFocus();
                // Reloading after commit puts the new line in the grid and its summary ID in
                // vsDataSet, so the next Add reuses that summary instead of creating another.
                FillGridView();
                htmlSave.Visible = true;
                // The employee stays locked from here on, so every further line belongs to the
                // same summary.
                DisableEnable(false);
                ddlStartPoint.Focus();

            }
            catch (Exception err)
            {
                // An exception during the saves rolls back the same way, reloads the grid and
                // shows the error.
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }
                try
                {
                    FillGridView();
                }
                catch (Exception)
                {

                }
                MessageBox.Show(Message.MessageType.Error, err.Message);
                ddlStartPoint.Focus();
                return;
            }

        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.ToString()); }
    }

    #endregion




    #region Event Raising

    /// <summary>
    /// Compares list positions, not values: the same position in both lists means a trip with no
    /// home–office leg, so the distance is fixed at 0 and skipped.
    /// </summary>
    protected void ddlEndPoint_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (ddlStartPoint.SelectedIndex == ddlEndPoint.SelectedIndex)
            {
                txtDistanceBetweenOfficeHome.Text = "0.0";
                txtDistanceBetweenOfficeHome.Enabled = false;
                txtDate.Focus();
            }
            else
            {
                txtDistanceBetweenOfficeHome.Enabled = true;
                txtDistanceBetweenOfficeHome.Focus();
            }
            // The distance box's enabled state just changed, and the Enter-key chain depends on
            // it.
            SetCtrlFocus();

        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.ToString()); }
    }
    /// <summary>
    /// Hides cells 2 and 3 in the header and data rows alike so headings stay aligned; the indexes
    /// are cell positions, so reordering the grid's columns changes what is hidden.
    /// </summary>
    protected void grdTransaction_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
                e.Row.Cells[3].Visible = false;
            }

        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
            ddlStartPoint.Focus();
        }
    }
    /// <summary>
    /// Acts only when the clicked LinkButton's text is "Delete". Its CommandArgument must be a
    /// detail-row ID, which is deleted outside any transaction and followed by a grid reload. Other
    /// commands are ignored.
    /// </summary>
    protected void grdTransaction_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {

            if (e.CommandName.ToUpper() == "VIEW" || e.CommandName.ToUpper() == "DELETE" || e.CommandName.ToUpper() == "EDIT" || e.CommandName.ToUpper() == "UPDATE")
            {
                string command = ((LinkButton)e.CommandSource).Text;
                if (command == "Delete")
                {
                    Guid ID = new Guid(e.CommandArgument.ToString());
                    DataRow Detail = TransactionManager.CreateDataRow("EMS_ConveyanceVoucherDetail");

                    Detail["ConveyanceVoucherDetailID"] = ID;
                    if (TransactionManager.Delete(Detail, "EMS_ConveyanceVoucherDetail"))
                    {
                        MessageBox.Show(Message.MessageType.Information, "Record deleted successfully !");
                        FillGridView();
                        SetCtrlFocus();
                        ddlStartPoint.Focus();
                    }
                    else
                    {
                        MessageBox.Show(Message.MessageType.Error, "Please contact to administrator !");
                        ddlStartPoint.Focus();
                    }
                }

            }
        }
        catch (Exception err)
        {
            MessageBox.Show(Message.MessageType.Error, err.Message);
            ddlStartPoint.Focus();
        }
    }
    protected void grdTransaction_RowDeleted(object sender, GridViewDeletedEventArgs e)
    {

    }
    protected void grdTransaction_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }


    /// <summary>
    /// Paging rebinds from the cached dataset; nothing happens if no data has been loaded.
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
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }
    /// <summary>
    /// Hides cell 1 in header and data rows alike, by position.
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
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }
    #endregion

    #region Others

    /// <summary>
    /// Queries again with the current search text, then rebinds the list.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            GetData();
            FillMasterGridView();
            txtSearch.Focus();
        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }
    /// <summary>
    /// Opens the input card with the employee box unlocked, the computed fields read-only and
    /// preset to "0.00", and the bill and distance sections hidden until a transport mode is
    /// chosen.
    /// </summary>
    protected void btnAddConveyance_Click(object sender, EventArgs e)
    {
        try
        {
            Card(false);
            DisableEnable(true);
            Disable(false);
            DivBill(false);
            divDistance.Visible = false;
            txtDistanceBetweenOfficeHome.Text = "0.00";
            txtTotalKm.Text = "0.00";
            txtLessKmfromResiToOffice.Text = "0.00";
            txtRateKm.Text = "0.00";
            txtNetKmPayable.Text = "0.00";
            txtAmountClaimed.Text = "0.00";
            txtUserClaimed.Text = "0.00";
            if (grdTransaction.Rows.Count > 0)
            {
                htmlSave.Visible = true;
            }
            else
            {
                htmlSave.Visible = false;
            }
            txtEmployeeName.Focus();
           
        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.Message); }
    }
    /// <summary>
    /// Accepts the employee only if the text is not empty and not "NOT FOUND". It locks the box and
    /// loads the rows, then unlocks it again if no reporting person is mapped, so Add's reporting
    /// check cannot pass for that employee.
    /// </summary>
    protected void btnEmpChange_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(txtEmployeeName.Text) || txtEmployeeName.Text.ToUpper() == "NOT FOUND")
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Employee Name");
                txtEmployeeName.Focus();
                return;
            }

            txtEmployeeName.Enabled = false;
            FillGridView();
            ddlStartPoint.Focus();

            Guid reportingEmpID = PKMaster.GetReportToEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (reportingEmpID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Reporting Person is not map with this PERSON !");
                txtEmployeeName.Enabled = true;
                txtEmployeeName.Focus();
                return;
            }
            txtEmployeeName.Enabled = false;
            FillGridView();
            ddlStartPoint.Focus();
        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.ToString()); }
    }

    /// <summary>
    /// Previews the amounts for the chosen transport mode. The lookup sets the rate, shows the
    /// distance section only for "PUBLIC" and shows the bill section when a bill is required. When
    /// it returns nothing, the rate and sections keep their current state. Add recomputes
    /// everything from the inputs, so these boxes are display only.
    /// </summary>
    protected void btnTransportModeChange_Click(object sender, EventArgs e)
    {
        try
        {
            string strTrasntsportMode = Helper.GetCode(txtTransportMode.Text);
            if (String.IsNullOrEmpty(strTrasntsportMode))
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Transport Mode !");
                txtTransportMode.Focus();
                return;
            }
            DataSet result = InformationManager.GetTransportModeWiseRatePerKM(strTrasntsportMode);
            bool IsBillRequired;
            if (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                txtRateKm.Text = result.Tables[0].Rows[0]["RatePerKm"].ToString();
                IsBillRequired = GenericConversion.ConvertToBoolean(result.Tables[0].Rows[0]["IsBillRequired"].ToString());
                if (result.Tables[0].Rows[0]["TransportType"].ToString().ToUpper() == "PUBLIC")
                {
                    divDistance.Visible = true;
                }
                else
                {
                    divDistance.Visible = false;
                }
                DivBill(IsBillRequired);
            }

            double distance = GenericConversion.ConvertToDouble(txtDistanceBetweenOfficeHome.Text);
            double totalKM = GenericConversion.ConvertToDouble(txtTotalKm.Text);
            double lessKM = 0;

            // Here an excess distance sets Less to 0 directly: a distance of 30 with a total of 25
            // at rate 3 gives Less 0, NetKmPayable 0 and UserClaimed 75.
            if (distance > totalKM)
            {
                lessKM = 0;
            }
            else
            {
                lessKM = totalKM - distance;
            }
            double RatePerKM = GenericConversion.ConvertToDouble(txtRateKm.Text);
            double NetKmPayble = (lessKM * RatePerKM);
            double AmountClaimed = NetKmPayble;
            double UserClaimed = totalKM * RatePerKM;

            txtLessKmfromResiToOffice.Text = GenericConversion.ConvertToString(lessKM);


            txtNetKmPayable.Text = GenericConversion.ConvertToString(NetKmPayble);
            txtAmountClaimed.Text = GenericConversion.ConvertToString(AmountClaimed);
            txtUserClaimed.Text = GenericConversion.ConvertToString(UserClaimed);
            txtTotalKm.Focus();

        }
        catch (Exception err) { MessageBox.Show(Message.MessageType.Error, err.ToString()); }
    }

    #endregion
    }
