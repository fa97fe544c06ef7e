/*
 * Lets a reporting approver review travelling vouchers and record approved amounts. On first load
 * the list card shows voucher summaries for the session employee, filtered by the search box. A
 * row's link loads that voucher's details into the input card and stores its summary ID in
 * ViewState. Saving checks the loaded voucher, the employee name, each approved amount against its
 * claimed amount, and that a finance employee exists. It then writes each detail row and the
 * summary row and returns to a refreshed list, which is also what Cancel does after clearing the
 * input card state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;

using CeaseFireLibrary;
public partial class EMS_ApprovalTravellingVoucher : System.Web.UI.Page
{
    #region Private variables

    /// <summary>
    /// ViewState keys for the page state below; their values persist across postbacks of this page.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    private const string kDataSet = "vsDataSet";
    #endregion Private variables

    #region Properties

    /// <summary>
    /// Summary ID of the voucher loaded into the input card. Guid.Empty means none is loaded, which
    /// btnSave_Click rejects. It is kept in ViewState so it survives the postback raised by Save.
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
        set
        {
            ViewState[kMasterID] = value;
        }
    }
    /// <summary>
    /// Detail rows of the loaded voucher, kept in ViewState as a whole DataSet.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
                return (DataSet)(ViewState[kMasterDataSet]);
            else
                return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }
    /// <summary>
    /// Last search result for the list grid; paging only proceeds when this is non-null.
    /// </summary>
    private DataSet vsDataSet
    {
        get
        {
            if (ViewState[kDataSet] != null)
                return (DataSet)(ViewState[kDataSet]);
            else
                return null;
        }
        set
        {
            ViewState[kDataSet] = value;
        }
    }
    #endregion Properties

    #region User defined Functions

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without a company name in session the user is sent to the login page before any data
            // is loaded.
            if (string.IsNullOrEmpty(SessionManager.CompanyName)) { Response.Redirect("~/LogIn.aspx"); }
            // Hidden on every request so a message from an earlier postback is not shown again;
            // handlers show it again as needed.
            MessageBox.Visible = false;

            // Header, list and focus are set up only on the first request; postbacks rely on
            // ViewState and the event handlers.
            if (!Page.IsPostBack)
            {
                string strMenuName; string strNewMenuName;
                strMenuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                strNewMenuName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                // Both header labels are set only when a menu name is found, so otherwise they
                // keep their markup text.
                if (!string.IsNullOrEmpty(strMenuName))
                {
                    lblheader.Text = strMenuName;
                    lblheader2.Text = strNewMenuName;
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
    /// true shows the voucher list and hides the input card; false does the reverse, so the two
    /// cards are never visible together.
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
    private void DisableEnable(bool flag)
    {
        txtEmployeeName.Enabled = flag;
    }
    private void FillTravellingVoucherGridView(Guid TravellingVoucherSummeryID)
    {
        try
        {
            // Loads the detail rows for one summary. The employee name and master ID are taken
            // from the first row, so all rows are expected to belong to the same summary.
            vsMasterDataSet = InformationManager.GetTravellingVoucherDetail(TravellingVoucherSummeryID);
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                txtEmployeeName.Text = vsMasterDataSet.Tables[0].Rows[0]["Employee Name"].ToString();
                vsMasterID = GenericConversion.ConvertToGUID(vsMasterDataSet.Tables[0].Rows[0]["TravellingVoucherSummaryID"].ToString());
                grdTransaction.DataSource = vsMasterDataSet;
                grdTransaction.DataBind();
            }
            else
            {
                // Binding null renders the grid empty rather than leaving rows from a voucher
                // opened earlier.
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
            // Summaries for the session employee are fetched fresh on each call and narrowed by
            // the search text against the Voucher No and Employee Name columns.
            vsDataSet = Helper.Search(InformationManager.GetTravellingVoucherSummary(SessionManager.EmployeeID), txtSearch.Text, "Voucher No", "Employee Name");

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
    private void SetGrdCtrlFocus()
    {

    }
    /// <summary>
    /// Resets the input card so the next voucher opened starts with no master ID, no name and no
    /// detail rows.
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
    #endregion User defined Functions

    #region Control Events

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {

            // Guid.Empty here means no voucher was opened through lnkUpdate_Click.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Contact to Branch !");
                return;
            }

            // The employee name text is reduced to a code by Helper.GetCode and resolved to an ID;
            // a name that does not resolve stops the save.
            Guid EmployeeID = PKMaster.GetEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (EmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Employee name !");
                txtEmployeeName.Focus();
                return;
            }

            if (grdTransaction.Rows.Count <= 0)
            {
                MessageBox.Show(Message.MessageType.Error, "There is no Record !");
                return;
            }



            Label lblAmount, lblTravellingVoucherDetailID; TextBox txtApproveAmount;

            // Every row is checked before anything is written, so one bad row stops the whole
            // save. Example: Amount 500 with Approve Amount 600 is rejected, while 500 or 450
            // passes.
            for (int i = 0; i < grdTransaction.Rows.Count; i++)
            {
                lblAmount = (Label)grdTransaction.Rows[i].FindControl("lblAmount");
                lblTravellingVoucherDetailID = (Label)grdTransaction.Rows[i].FindControl("lblTravellingVoucherDetailID");
                txtApproveAmount = (TextBox)grdTransaction.Rows[i].FindControl("txtApproveAmount");
                if (GenericConversion.ConvertToDecimal(txtApproveAmount.Text) > GenericConversion.ConvertToDecimal(lblAmount.Text))
                {
                    MessageBox.Show(Message.MessageType.Error, "Approve Amount cannaot be grater then Amount !");
                    txtApproveAmount.Focus();
                    return;
                }
            }


            Guid ForwardToFinance = Guid.Empty;
            // Only the first finance employee returned is used as the forward target; without one,
            // nothing is saved.
            DataSet ds = InformationManager.GetFinanceEmployee(SessionManager.EmployeeID, SessionManager.OfficeID, SessionManager.IsHeadOffice);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ForwardToFinance = GenericConversion.ConvertToGUID(ds.Tables[0].Rows[0]["EmployeeID"].ToString());
            }

            if (ForwardToFinance == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Finance Employee not Present !");
                return;
            }

            ////Master
            DataRow drM = InformationManager.GetDataRow("EMS_TravellingVoucherSummary", "TravellingVoucherSummaryID", vsMasterID.ToString());

            // The summary is marked approved at reporting level and handed to finance with its
            // finance approval set to false.
            drM["ModifiedBy"] = SessionManager.EmployeeID;
            drM["ModifiedOn"] = DateTime.Now;
            drM["ForwardToFinance"] = ForwardToFinance;
            drM["IsReportingApprove"] = true;
            drM["IsFinanceApprove"] = false;

            ////Details
            for (int i = 0; i < grdTransaction.Rows.Count; i++)
            {
                lblAmount = (Label)grdTransaction.Rows[i].FindControl("lblAmount");
                lblTravellingVoucherDetailID = (Label)grdTransaction.Rows[i].FindControl("lblTravellingVoucherDetailID");
                txtApproveAmount = (TextBox)grdTransaction.Rows[i].FindControl("txtApproveAmount");

                // Each detail row is fetched by the ID held in the grid row's label and saved on
                // its own, with the entered amount stored as the reporting approved amount.
                DataRow drD = InformationManager.GetDataRow("EMS_TravellingVoucherDetail", "TravellingVoucherDetailID", lblTravellingVoucherDetailID.Text.ToString());

                drD["IsReportingApprove"] = true;
                drD["ReportingApproveAmount"] = GenericConversion.ConvertToDecimal(txtApproveAmount.Text);
                drD["IsFinanceApprove"] = false;

                TransactionManager.Update(drD, "EMS_TravellingVoucherDetail");
            }

            // The summary row is written only after all detail rows have been updated.
            TransactionManager.Update(drM, "EMS_TravellingVoucherSummary");

            ////Show message
            MessageBox.Show(Message.MessageType.Information, "SUCCESS");
            // Reuses Cancel to clear the input card and return to a refreshed list.
            btnCancel_Click(sender, e);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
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
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsDataSet != null)
            {
                // Paging goes ahead only when a search result exists, and the list is rebuilt from
                // a fresh query at the new index.
                grdMasterView.PageIndex = e.NewPageIndex;
                FillMasterGridView();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // The third column is hidden in both header and data rows so the headers stay aligned
            // with the cells.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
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
    protected void lnkUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            #region try
            try
            {
                LinkButton lnk = (sender as LinkButton);
                // The link's CommandArgument carries the summary ID of the clicked row.
                Guid TravellingVoucherSummeryID = GenericConversion.ConvertToGUID(lnk.CommandArgument);
                FillTravellingVoucherGridView(TravellingVoucherSummeryID);
                // The input card is shown even if the detail load found no rows.
                Card(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Message.MessageType.Error, ex.ToString());
            }
            #endregion try
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion Control Events
}
