/*
 * An ASP.NET Web Forms page that records travelling-expense lines with an image attachment for one
 * employee, then turns the collected lines into a numbered voucher. ViewState carries state
 * between postbacks: vsMasterDataSet holds the searched voucher-summary list bound to
 * grdMasterView, and vsDataSet holds the selected employee's detail rows bound to grdTransaction.
 * Card switches between the list panel and the input panel. btnEmpChange_Click locks the employee
 * and loads its lines. btnADD_Click validates a line, stores the upload and saves the summary
 * (when new) and the detail in one transaction. btnSave_Click takes the summary ID from the cached
 * lines and generates the voucher number in its own transaction.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlTypes;
using CeaseFireLibrary;
using System.Data;
using System.Drawing;
using System.Data.Common;
using System.IO;

public partial class EMS_TravellingVoucher : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    #region Variable

    /// <summary>
    /// ViewState keys shared by each property's getter and setter, so reads and writes always hit
    /// the same slot.
    /// </summary>
    const string kMasterDataSet = "vsMasterDataSet";
    const string kMasterID = "vsMasterID";
    const string kDataSet = "vsDataSet";

    #endregion

    #region Property

    /// <summary>
    /// Stored as a Guid and read back by parsing its string form; an absent entry yields Guid.Empty
    /// rather than null.
    /// </summary>
    private Guid vsMasterID
    {
        get {
            if (this.ViewState[kMasterID] != null)
                return new Guid(this.ViewState[kMasterID].ToString());

            return Guid.Empty;
        }
        set { this.ViewState[kMasterID] = value; }
    }

    /// <summary>
    /// The DataSet is serialized into ViewState, so the list survives postbacks without
    /// re-querying; the as-cast yields null if the slot holds anything other than a DataSet.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get {
            if (this.ViewState[kMasterDataSet] != null)
                return this.ViewState[kMasterDataSet] as DataSet;

            return null;
        }
        set { this.ViewState[kMasterDataSet] = value; }
    }

    /// <summary>
    /// Detail rows for the employee in txtEmployeeName. btnADD_Click and btnSave_Click read the
    /// TravellingVoucherSummaryID of row 0 to find the summary these lines belong to.
    /// </summary>
    private DataSet vsDataSet
    {
        get {
            if (this.ViewState[kDataSet] != null)
                return this.ViewState[kDataSet] as DataSet;

            return null;
        }
        set { this.ViewState[kDataSet] = value; }
    }
    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without a multipart encoding the browser sends no file content, and
            // FileUpload.HasFile in btnADD_Click would stay false.
            Page.Form.Attributes.Add("enctype", "multipart/form-data");
            // An empty company name in the session is treated as no login.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }

            // Runs on every request, postbacks included, so the Enter-key attributes are present
            // on each render.
            SetCtrlFocus();
            // Reset to hidden at the start of every request, so only a message raised during this
            // request can appear.
            MessageBox.Visible = false;

            // Data is loaded only on the first request; on postbacks the grids are rebound from
            // the DataSets held in ViewState.
            if (!Page.IsPostBack)
            {
                string menuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                string menuParentName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                // The header labels keep their markup text when no menu name is found.
                if (!string.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = menuParentName;
                }

                // GetData must run first because FillMasterGridView binds whatever vsMasterDataSet
                // holds.
                GetData();
                FillMasterGridView();
                Card(true);
                txtSearch.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    /// <summary>
    /// true shows the list and hides the input card; false does the reverse. The two panels are
    /// never visible together.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            cardInput.Visible = !flag;
            cardList.Visible = flag;
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.ToString());
        }
    }

    /// <summary>
    /// Only the employee box is toggled. It is disabled after a line is saved so later lines stay
    /// with the same employee.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtEmployeeName.Enabled = flag;
    }

    private void GetData()
    {
        try
        {
            // Passes the session employee's ID and filters the result by txtSearch across the
            // "Voucher No" and "Employee Name" columns. The search box is empty on first load.
            vsMasterDataSet = Helper.Search(InformationManager.GetTravellingVoucherSummary(SessionManager.EmployeeID), txtSearch.Text, "Voucher No", "Employee Name");
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    /// <summary>
    /// Looks up the employee from the code that Helper.GetCode extracts from the name box, then
    /// reloads that employee's lines from the database into vsDataSet.
    /// </summary>
    private void FillGridView()
    {
        try
        {
            Guid employeeID = PKMaster.GetEmployeeID(Helper.GetCode(txtEmployeeName.Text));

            vsDataSet = InformationManager.GetTravellingVoucher(employeeID);
            // An empty or missing result binds null, which clears the grid instead of leaving old
            // rows on screen.
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                grdTransaction.DataSource = vsDataSet;
                grdTransaction.DataBind();
                txtExpenseHead.Focus();
            }
            else
            {
                grdTransaction.DataSource = null;
                grdTransaction.DataBind();
                txtExpenseHead.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    /// <summary>
    /// Binds from the cached list only and never queries, so paging and redraws reflect the last
    /// GetData call.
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
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    /// <summary>
    /// Enter-key chain: employee, expense head, start date, end date, amount, remarks, then the Add
    /// button.
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtEmployeeName, txtExpenseHead);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtExpenseHead, txtExpenseStartDate);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtExpenseStartDate, txtExpenseEndDate);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtExpenseEndDate, txtAmount);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtAmount, txtRemarks);
        EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtRemarks, htmlAdd); 
    }

    /// <summary>
    /// Full reset, including the employee and cached lines. ClearDetailControl clears only the line
    /// fields, so another line can be entered for the same employee.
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

    private void ClearDetailControl()
    {
        txtExpenseHead.Text = string.Empty;
        txtExpenseStartDate.Text = string.Empty;
        txtExpenseEndDate.Text = string.Empty;
        txtAmount.Text = string.Empty;
        txtRemarks.Text = string.Empty;
        txtExpenseHead.Focus();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The voucher is built from the summary that the cached lines point to.
            Guid travellingVoucherSummmaryID = Guid.Empty;
            // At least one line must be cached; otherwise the exception below is shown by the
            // outer catch before any transaction is opened.
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                travellingVoucherSummmaryID = GenericConversion.ConvertToGUID(vsDataSet.Tables[0].Rows[0]["TravellingVoucherSummaryID"].ToString());
            }
            else
            {
                throw new Exception("There is no data to generate Travelling Voucher Number !");
            }

            // The counter read and the voucher generation share this transaction, so a new number
            // and the voucher it labels are committed or rolled back together.
            DbTransaction oTran = TransactionManager.CreateTransaction();

            try
            {
                string strDocNo = UniqueCounter.GetUniqeCounter(CounterName.TRAVELLINGVOUCHERNO, oTran);
                if (string.IsNullOrEmpty(strDocNo))
                {
                    // A finished transaction reports a null Connection, so this guard keeps the
                    // catch below from rolling back a second time after this throw.
                    if (oTran != null && oTran.Connection != null) oTran.Rollback();
                    throw new Exception("There is issue in generating Travelling Voucher Number !");
                }
                else
                {
                    // Number format: "EMS", then the month and two-digit year, then the office
                    // code, then the counter. With office code "X1" and counter "12" this gives
                    // "EMS" + four date digits + "X112".
                    string documentNo = "EMS" + DateTime.Now.ToString("MMyy") + SessionManager.OfficeCode + strDocNo;

                    bool flag = TransactionManager.GenerateTravellingVoucher(travellingVoucherSummmaryID, SessionManager.EmployeeID, documentNo, oTran);

                    if (flag)
                    {
                        oTran.Commit();
                        // On success the form, the cached lines and the list are all refreshed,
                        // and the page returns to the list card.
                        ClearControl();
                        DisableEnable(true);
                        GetData();
                        FillMasterGridView();
                        Card(true);
                        MessageBox.Show(Message.MessageType.success, "Travelling Voucher Number: <b>" + documentNo + " </b>is generated successfully !");
                    }
                    else
                    {
                        if (oTran != null && oTran.Connection != null) oTran.Rollback();
                        throw new Exception("There is issue in generating Travelling Voucher Number !");
                    }
                }
            }
            catch (Exception ex)
            {
                // Rolls back, then redraws the detail grid from the database (ignoring any error
                // from that) so it shows what is actually stored. The return keeps the outer catch
                // from showing a second message.
                if (oTran != null && oTran.Connection != null) oTran.Rollback();
                try
                { FillGridView(); }
                catch (Exception) { }
                MessageBox.Show(Message.MessageType.error, ex.Message);
                txtExpenseHead.Focus();
                return;
            }
        }
        catch (Exception ex)
        {
            // Handles failures raised before the transaction exists, such as the no-data case.
            try
            { FillGridView(); }
            catch (Exception) { }
            MessageBox.Show(Message.MessageType.error, ex.Message);
            txtExpenseHead.Focus();
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillMasterGridView();
            Card(true);
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    /// <summary>
    /// Each check below shows a message, focuses the offending field and returns before anything is
    /// written to disk or the database.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        try
        {
            Guid employeeID = PKMaster.GetEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (employeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Employee Name !");
                txtEmployeeName.Focus();
                return;
            }

            Guid reportToEmployeeID = PKMaster.GetReportToEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (reportToEmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.error, "Reporting Person is not map with this PERSON !");
                txtEmployeeName.Focus();
                return;
            }

            // The session's reporting employee is checked separately from the selected employee's
            // reporting person found above.
            if (SessionManager.ReportingEmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Reporting Employee !");
                txtEmployeeName.Focus();
                return;
            }

            Guid headID = PKMaster.GetHeadID(Helper.GetCode(txtExpenseHead.Text));
            if (headID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Expense Head !");
                txtExpenseHead.Focus();
                return;
            }

            // Dates equal to DateTime.MinValue or MaxValue are rejected, and each date may not be
            // later than today.
            DateTime expenseStartDate = GenericConversion.ConvertToDateTime(txtExpenseStartDate.Text);
            if (expenseStartDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Date !");
                txtExpenseStartDate.Focus();
                return;
            }
            if (expenseStartDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Date !");
                txtExpenseStartDate.Focus();
                return;
            }
            if (!Helper.ValidateDateByCurrentDate(txtExpenseStartDate.Text))
            {
                MessageBox.Show(Message.MessageType.error, "Start Date can not be greater than today date !");
                txtExpenseStartDate.Focus();
                return;
            }

            DateTime expenseEndDate = GenericConversion.ConvertToDateTime(txtExpenseEndDate.Text);
            if (expenseEndDate.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Date !");
                txtExpenseEndDate.Focus();
                return;
            }
            if (expenseEndDate.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Date !");
                txtExpenseEndDate.Focus();
                return;
            }
            if (!Helper.ValidateDateByCurrentDate(txtExpenseEndDate.Text))
            {
                MessageBox.Show(Message.MessageType.error, "End Date can not be greater than today date !");
                txtExpenseEndDate.Focus();
                return;
            }

            // The two dates are compared as a pair only after each has passed its own checks.
            if (!Helper.ValidateFromDateAndTodate(txtExpenseStartDate.Text, txtExpenseEndDate.Text))
            {
                MessageBox.Show(Message.MessageType.error, "Start Date must be greater then End Date !");
                txtExpenseEndDate.Focus();
                return;
            }

            double amount = GenericConversion.ConvertToDouble(txtAmount.Text);
            // Zero and negative amounts are both rejected.
            if (amount <= 0)
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Amount !");
                txtAmount.Focus();
                return;
            }

            // An attachment is required here; its extension is checked further down, after the
            // rows are built.
            if (!FileUpload.HasFile)
            {
                MessageBox.Show(Message.MessageType.error, "Please Upload Attachment Copy !");
                FileUpload.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtRemarks.Text))
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Remarks !");
                txtRemarks.Focus();
                return;
            }

            // If lines are already cached, the new line joins their summary. If none are cached, a
            // new summary row is prepared below.
            Guid travellingVoucherSummmaryID = Guid.Empty;
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                travellingVoucherSummmaryID = GenericConversion.ConvertToGUID(vsDataSet.Tables[0].Rows[0]["TravellingVoucherSummaryID"].ToString());
            }

            DataRow drMaster = null;
            // A new summary records the selected employee, that employee's reporting person and
            // IsReportingApprove = false.
            if (travellingVoucherSummmaryID == Guid.Empty)
            {
                travellingVoucherSummmaryID = Guid.NewGuid();
                drMaster = TransactionManager.CreateDataRow("EMS_TravellingVoucherSummary");
                drMaster["TravellingVoucherSummaryID"] = travellingVoucherSummmaryID;
                drMaster["EmployeeID"] = employeeID;
                drMaster["ReportingTo"] = reportToEmployeeID;
                drMaster["CreatedOn"] = DateTime.Now;
                drMaster["IsReportingApprove"] = false;
            }

            // The detail row is linked by TravellingVoucherSummaryID to either the existing
            // summary or the one created above.
            DataRow drDetail = TransactionManager.CreateDataRow("EMS_TravellingVoucherDetail");
            drDetail["TravellingVoucherDetailID"] = Guid.NewGuid();
            drDetail["TravellingVoucherSummaryID"] = travellingVoucherSummmaryID;
            drDetail["HeadID"] = headID;
            drDetail["ExpenseStartDate"] = expenseStartDate;
            drDetail["ExpenseEndDate"] = expenseEndDate;
            drDetail["Amount"] = amount;
            drDetail["Remarks"] = txtRemarks.Text.ToString();
            
            string strDocumentPath = null;

            // The extension is compared in lower case, so ".JPG" and ".PNG" pass. Any other type
            // returns before a file is saved or a row is written.
            if (Path.GetExtension(FileUpload.FileName.ToString()).ToLower() == ".jpeg" || Path.GetExtension(FileUpload.FileName.ToString()).ToLower() == ".jpg" || Path.GetExtension(FileUpload.FileName.ToString()).ToLower() == ".png")
            {
                // The BillPath app setting names the upload folder under the application root;
                // without it the line is not saved.
                if (System.Configuration.ConfigurationManager.AppSettings["BillPath"] == null)
                {
                    MessageBox.Show(Message.MessageType.error, "Image Path missing in configuration !");
                    return;
                }
                else
                {
                    string fileName = Path.GetFileName(FileUpload.PostedFile.FileName);

                    string folderName = System.Configuration.ConfigurationManager.AppSettings["BillPath"].ToString();
                    // The folder is resolved to a physical path under the site root and created on
                    // first use.
                    string mapFolder = Server.MapPath("~") + "\\" + folderName;

                    if (!Directory.Exists(mapFolder))
                    {
                        Directory.CreateDirectory(mapFolder);
                    }

                    // The timestamp prefix keeps uploads with the same original file name apart
                    // when they arrive at different seconds.
                    string newFileName = DateTime.Now.ToString("ddMMMyyyHHmmss") + "_" + fileName;

                    string newFilePath = mapFolder + "\\" + newFileName;

                    FileUpload.SaveAs(newFilePath);

                    // An app-relative virtual path is stored, not the physical path the file was
                    // written to.
                    strDocumentPath = "~/" + folderName + "/" + newFileName;                
                }
            }
            else
            {
                MessageBox.Show(Message.MessageType.error, "Ony JPG/JPEG/PNG allowed !");
                return;
            }                     

            drDetail["DocumentPath"] = strDocumentPath.ToString();
            DbTransaction oTran = TransactionManager.CreateTransaction();

            try
            {
                // The summary is saved only when it is new, and before the detail row, so the
                // detail's TravellingVoucherSummaryID refers to a row already written in this
                // transaction.
                if (drMaster != null && !TransactionManager.Save(drMaster, "EMS_TravellingVoucherSummary", oTran))
                {
                    if (oTran != null && oTran.Connection != null) oTran.Rollback();
                    MessageBox.Show(Message.MessageType.error, "Error in saving record !");
                    return;
                }

                if (!TransactionManager.Save(drDetail, "EMS_TravellingVoucherDetail", oTran))
                {
                    if (oTran != null && oTran.Connection != null) oTran.Rollback();
                    MessageBox.Show(Message.MessageType.error, "Error in saving record !");
                    return;
                }

                oTran.Commit();

                MessageBox.Show(Message.MessageType.success, "Record added successfully !");

                // Only the line fields are cleared. The grid is reloaded from the database, and
                // the employee box is locked so later lines stay with this employee.
                ClearDetailControl();
                SetCtrlFocus();

                FillGridView();
                DisableEnable(false);
                txtExpenseHead.Focus();
            }
            catch (Exception ex)
            {
                // Same recovery as in btnSave_Click: guarded rollback, best-effort grid redraw,
                // then a single error message.
                if (oTran != null && oTran.Connection != null) oTran.Rollback();
                try
                { FillGridView(); }
                catch (Exception) { }
                MessageBox.Show(Message.MessageType.error, ex.Message);
                txtExpenseHead.Focus();
                return;
            }
        }
        catch (Exception ex)
        {
            // Shows the full exception text, not just the message.
            MessageBox.Show(Message.MessageType.error, ex.ToString());
        }
    }

    protected void grdTransaction_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Cells 2 and 3 are hidden in both header and data rows so the columns stay aligned.
            // The indexes follow the column order in the grid markup.
            if ((e.Row.RowType == DataControlRowType.DataRow) || (e.Row.RowType == DataControlRowType.Header))
            {
                e.Row.Cells[2].Visible = false;
                e.Row.Cells[3].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
            txtExpenseHead.Focus();
        }
    }

    protected void grdTransaction_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // Of these command names, only a LinkButton whose text is "Delete" does anything. The
            // cast throws for any other source, and the catch below reports it.
            if ((e.CommandName.ToUpper() == "VIEW") || (e.CommandName.ToUpper() == "DELETE") || (e.CommandName.ToUpper() == "EDIT") || (e.CommandName.ToUpper() == "UPDATE"))
            {
                string strButton = ((LinkButton)e.CommandSource).Text;
                if (strButton == "Delete")
                {
                    // CommandArgument carries the detail row's ID.
                    Guid travellingVoucherDetailID = new Guid(e.CommandArgument.ToString());

                    // Only the key is filled in, which is all the delete call is given. The delete
                    // runs outside any transaction.
                    DataRow drDetail = TransactionManager.CreateDataRow("EMS_TravellingVoucherDetail");
                    drDetail["TravellingVoucherDetailID"] = travellingVoucherDetailID;

                    if (TransactionManager.Delete(drDetail, "EMS_TravellingVoucherDetail"))
                    {
                        MessageBox.Show(Message.MessageType.success, "Record deleted successfully !");
                        // On success the grid is reloaded from the database, so the removed line
                        // disappears.
                        FillGridView();
                        SetCtrlFocus();
                        txtExpenseHead.Focus();
                    }
                    else
                    {
                        MessageBox.Show(Message.MessageType.error, "Please contact to administrator !");
                        txtExpenseHead.Focus();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
            txtExpenseHead.Focus();
        }
    }

    protected void grdTransaction_RowDeleted(object sender, GridViewDeletedEventArgs e)
    {

    }

    protected void grdTransaction_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }

    /// <summary>
    /// Paging rebinds the cached list without re-querying; nothing happens when no list is cached.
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
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if ((e.Row.RowType == DataControlRowType.DataRow) || (e.Row.RowType == DataControlRowType.Header))
            {
                // Hides column 1 in both header and data rows.
                e.Row.Cells[1].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    /// <summary>
    /// Re-queries with the current search text, then rebinds the list.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            GetData();
            FillMasterGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    /// <summary>
    /// Opens the input card with the employee box editable and the amount preset to "0.00".
    /// </summary>
    protected void btnAddTravelling_Click(object sender, EventArgs e)
    {
        try
        {
            Card(false);
            DisableEnable(true);
            txtAmount.Text = "0.00";
            htmlSave.Visible = true;
            txtEmployeeName.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.Message);
        }
    }

    protected void btnEmpChange_Click(object sender, EventArgs e)
    {
        try
        {
            // The text "NOT FOUND" is rejected in any letter case, the same as an empty box.
            if (string.IsNullOrEmpty(txtEmployeeName.Text) || txtEmployeeName.Text.ToUpper() == "NOT FOUND")
            {
                MessageBox.Show(Message.MessageType.error, "Please Check Employee Name");
                txtEmployeeName.Focus();
                return;
            }
            // The employee is locked and its lines are loaded before the reporting-person check.
            // The same two steps repeat after that check passes.
            txtEmployeeName.Enabled = false;
            FillGridView();
            txtExpenseHead.Focus();

            Guid reportToEmployeeID = PKMaster.GetReportToEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            // When no reporting person is mapped, the employee box is unlocked again so another
            // name can be picked.
            if (reportToEmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.error, "Reporting Person is not map with this PERSON !");
                txtEmployeeName.Enabled = true;
                txtEmployeeName.Focus();
                return;
            }

            txtEmployeeName.Enabled = false;
            FillGridView();
            txtExpenseHead.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.error, ex.ToString());
        }
    }

    #endregion
}
