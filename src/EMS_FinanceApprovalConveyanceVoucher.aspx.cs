/*
 * Lets a finance user approve the amounts on conveyance vouchers. On the first load the page lists
 * voucher summaries from InformationManager for the signed-in employee and shows the list card. A
 * link in a list row loads that voucher's detail lines into grdTransaction and switches to the
 * input card. Between postbacks, the chosen summary ID and both data sets are kept in ViewState.
 * Save checks each entered amount against the reporting-approved amount, then writes the finance
 * amount to every detail row and marks the summary approved and forwarded to a finance employee.
 * The cancel logic then clears the form and reloads the list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CeaseFireLibrary;

public partial class EMS_FinanceApprovalConveyanceVoucher : System.Web.UI.Page
{

    #region Constant ------------------------------------------------------------
    /// <summary>
    /// These are the ViewState keys for the three properties below. Each key must stay distinct, or
    /// two properties would read and overwrite the same slot.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    private const string kDataSet = "vsDataSet";
    #endregion


    #region "Property"
    /// <summary>
    /// Holds the summary ID of the voucher open in the input card. ViewState keeps it from the
    /// link-click postback to the Save postback. When unset it reads as Guid.Empty, which
    /// btnSave_Click treats as no voucher chosen.
    /// </summary>
    private Guid vsMasterID
    {
        get
        {
            if (ViewState[kMasterID] != null)
                return new Guid(ViewState[kMasterID].ToString());
            return Guid.Empty;
        }
        set
        {
            ViewState[kMasterID] = value;
        }
    }
    /// <summary>
    /// Holds the detail rows of the open voucher as loaded by FillConveyanceVoucherGridView. It is
    /// stored in ViewState, so it travels with the page on each postback, and it reads as null
    /// until set.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
                return ViewState[kMasterDataSet] as DataSet;
            return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }


    /// <summary>
    /// Holds the filtered summary list last bound to grdMasterView. grdMasterView_PageIndexChanging
    /// acts only when this is non-null.
    /// </summary>
    private DataSet vsDataSet
    {
        get
        {
            if (ViewState[kDataSet] != null)
                return ViewState[kDataSet] as DataSet;
            return null;
        }
        set
        {
            ViewState[kDataSet] = value;
        }
    }
    #endregion


    #region "Events"

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // If the session has no company name, the user is sent to the login page.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }


            MessageBox.Visible = false;
            // Setup runs on the first request only. On postbacks, control state comes back from
            // ViewState and the click handlers decide what to reload.
            if (!Page.IsPostBack)
            {
                string menuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                string menuParentName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                // When no menu name is found, the header labels keep their markup text.
                if (!string.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = menuParentName;
                }
                FillMasterGridView();
                Card(true);
                htmlSave.Visible = true;
                txtSearch.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Passing true shows the list card and hides the input card; false does the reverse. Both are
    /// set together, so exactly one card is visible.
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
            MessageBox.Show(Message.MessageType.Error, ex.ToString());
        }
    }

    #endregion
    #region "DisableEnableMethod"

    private void DisableEnable(bool flag)
    {
        txtEmployeeName.Enabled = flag;
    }
    #endregion

    #region "FillGridMethod"

    /// <summary>
    /// Loads the detail lines for the given summary. The first row supplies both the employee name
    /// and vsMasterID. With no rows, the grid is emptied and vsMasterID keeps its previous value.
    /// </summary>
    private void FillConveyanceVoucherGridView(Guid ConveyanceVoucherSummeryID)
    {
        try
        {
            vsMasterDataSet = InformationManager.GetConveyanceVoucherDetailForFinance(ConveyanceVoucherSummeryID);
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                txtEmployeeName.Text = vsMasterDataSet.Tables[0].Rows[0]["Employee Name"].ToString();
                vsMasterID = GenericConversion.ConvertToGUID(vsMasterDataSet.Tables[0].Rows[0]["ConveyanceVoucherSummaryID"].ToString());
                grdTransaction.DataSource = vsMasterDataSet;
                grdTransaction.DataBind();
            }
            else
            {
                grdTransaction.DataSource = null;
                grdTransaction.DataBind();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    private void FillMasterGridView()
    {
        try
        {
            // The list is fetched again on every call for the signed-in employee. It is then
            // passed to Helper.Search with the search box text and the Voucher No and Employee
            // Name columns. An empty result binds null, so the grid shows no rows.
            vsDataSet = Helper.Search(InformationManager.GetConveyanceVoucherSummaryForFinance(SessionManager.EmployeeID), txtSearch.Text, "Voucher No", "Employee Name");
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                grdMasterView.DataSource = vsDataSet;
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
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    #endregion

    #region "Helper Method"


    private void SetGrdCtrlFocus()
    {

    }

    /// <summary>
    /// Returns the page to its no-voucher state. Setting vsMasterID back to Empty makes Save refuse
    /// until another voucher is opened, and the detail grid is unbound. vsMasterDataSet is left
    /// unchanged.
    /// </summary>
    private void ClearControl()
    {
        htmlSave.Visible = true;
        vsMasterID = Guid.Empty;
        txtEmployeeName.Text = string.Empty;

        grdTransaction.DataSource = null;
        grdTransaction.DataBind();
    }

    private void ClearDetailControl()
    {

    }

    #endregion

    #region "Button Events" 

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The checks run in order: no open voucher, an employee name that resolves to no ID,
            // then an empty grid. Each failure shows one message and returns before anything is
            // written.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Contact to Branch !");
                return;
            }

            Guid EmployeeID = PKMaster.GetEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (EmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Employee name !");
                txtEmployeeName.Focus();
                return;
            }

            if (grdTransaction.Rows.Count <= 0)
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to rate !");
                return;
            }

            else
            {
                // This first pass only validates, so one row whose entered amount exceeds its
                // reporting-approved amount stops the save before any row is written. For example,
                // with a reporting amount of 400, an entry of 500 fails, while 400 passes because
                // only a greater amount is rejected.
                for (int i = 0; i < grdTransaction.Rows.Count; i++)
                {
                    Label lblReportingApproveAmount = (Label)grdTransaction.Rows[i].FindControl("lblReportingApproveAmount");
                    Label lblConveyanceVoucherDetailID = (Label)grdTransaction.Rows[i].FindControl("lblConveyanceVoucherDetailID");
                    TextBox txtApproveAmount = (TextBox)grdTransaction.Rows[i].FindControl("txtApproveAmount");

                

                    if (GenericConversion.ConvertToDecimal(txtApproveAmount.Text) > GenericConversion.ConvertToDecimal(lblReportingApproveAmount.Text))
                    {
                        MessageBox.Show(Message.MessageType.Error, "Approve Amount cannaot be grater then Reporting Approve Amount !");
                        txtApproveAmount.Focus();
                        return;
                    }
                }

                //Get Finance emp ID
                Guid FinanceEmployeeID = Guid.Empty;
                // The finance employee comes from the first row returned for the current employee,
                // office and head-office flag. No row, or an empty ID, stops the save before any
                // update.
                DataSet ds = InformationManager.GetFinanceEmployee(SessionManager.EmployeeID, SessionManager.OfficeID, SessionManager.IsHeadOffice);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    FinanceEmployeeID = GenericConversion.ConvertToGUID(ds.Tables[0].Rows[0]["EmployeeID"].ToString());
                }
                if (FinanceEmployeeID == Guid.Empty)
                {
                    MessageBox.Show(Message.MessageType.Error, "Finance Employee not Prasent !");
                    return;
                }


                // The summary row is fetched and changed here but written only after all detail
                // rows, so it is marked approved last.
                DataRow Dr = InformationManager.GetDataRow("EMS_ConveyanceVoucherSummary", "ConveyanceVoucherSummaryID", vsMasterID.ToString());
                Dr["ModifiedBy"] = SessionManager.EmployeeID;
                Dr["ModifiedOn"] = DateTime.Now;
                Dr["ForwardToFinance"] = FinanceEmployeeID;
                Dr["IsFinanceApprove"] = true;


                // The second pass writes each detail row with its own Update call. If one call
                // throws, the catch shows the message, the summary update is never reached, and
                // the Update calls for earlier rows have already been made.
                for (int i = 0; i < grdTransaction.Rows.Count; i++)
                {
                    Label lblReportingApproveAmount = (Label)grdTransaction.Rows[i].FindControl("lblReportingApproveAmount");
                    Label lblConveyanceVoucherDetailID = (Label)grdTransaction.Rows[i].FindControl("lblConveyanceVoucherDetailID");
                    TextBox txtApproveAmount = (TextBox)grdTransaction.Rows[i].FindControl("txtApproveAmount");

                    DataRow dr = InformationManager.GetDataRow("EMS_ConveyanceVoucherDetail", "ConveyanceVoucherDetailID", lblConveyanceVoucherDetailID.Text.ToString());
                    dr["IsFinanceApprove"] = true;
                    dr["FinanceApproveAmount"] = GenericConversion.ConvertToDecimal(txtApproveAmount.Text); 

                    TransactionManager.Update(dr, "EMS_ConveyanceVoucherDetail");
                }

                TransactionManager.Update(Dr, "EMS_ConveyanceVoucherSummary");
            }

            // After a successful save, the cancel logic clears the form, reloads the list and
            // shows the list card.
            MessageBox.Show(Message.MessageType.Success, "SUCCESS");
            btnCancel_Click(sender, e);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Besides the cancel button, this also runs as the last step of a successful btnSave_Click.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            FillMasterGridView();
            Card(true);
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtEmployeeName.Focus();
        }
    }

    protected void grdTransaction_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:

                    break;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Sets the new page index, then rebuilds the list from the source using the current search
    /// text. Nothing happens when vsDataSet is null.
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                FillMasterGridView();
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Hides the third column in header and data rows alike, so the two stay aligned. Other row
    /// types, such as the pager, keep all their cells.
    /// </summary>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:
                case DataControlRowType.Header:
                    e.Row.Cells[2].Visible = false;

                    break;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            FillMasterGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Parses the clicked link's CommandArgument as the summary ID, fills the detail grid, then
    /// shows the input card. The inner catch shows the full exception text; the outer catch only
    /// receives what escapes the inner one.
    /// </summary>
    protected void lnkUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            try
            {
                LinkButton btn = sender as LinkButton;
                Guid ConveyanceVoucherSummeryID = GenericConversion.ConvertToGUID(btn.CommandArgument);
                FillConveyanceVoucherGridView(ConveyanceVoucherSummeryID);
                Card(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Message.MessageType.Error, ex.ToString());
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    #endregion
}
