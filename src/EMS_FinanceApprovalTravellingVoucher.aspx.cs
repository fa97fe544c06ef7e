/*
 * Lets a finance user review travelling vouchers and approve amounts for each detail line. On
 * first load it lists the voucher summaries for the session employee, filtered by the search text.
 * A row's link loads that voucher's detail lines into an editable grid and swaps the list card for
 * the input card. Save checks every approved amount against the reporting-approved amount, writes
 * each detail line, then stamps the summary and returns to the list. The open voucher's ID and
 * both datasets live in ViewState across postbacks, so Save only works after a voucher has been
 * opened.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using CeaseFireLibrary;


public partial class EMS_FinanceApprovalTravellingVoucher : System.Web.UI.Page
{
  #region "Private Const. Constant"
  /// <summary>
  /// ViewState keys backing the three properties below.
  /// </summary>
  private const string kMasterDataSet = "vsMasterDataSet";
  private const string kMasterID = "vsMasterID";
  private const string kDataSet = "vsDataSet";
  #endregion
  #region "View State Area."
  /// <summary>
  /// Stored as a Guid and parsed back from its string form. It reads Guid.Empty when unset, which
  /// btnSave_Click treats as no voucher open. FillTravellingVoucherGridView sets it and
  /// ClearControl resets it.
  /// </summary>
  private Guid vsMasterID
  {
    get
    {
      if (ViewState[kMasterID] != null)
      {
        return new Guid(ViewState[kMasterID].ToString());
      }
      else
      { return Guid.Empty; }
    }
    set
    {
      ViewState[kMasterID] = value;
    }
  }
  /// <summary>
  /// Detail rows of the voucher last opened. The as-cast gives null if the key holds anything other
  /// than a DataSet.
  /// </summary>
  private DataSet vsMasterDataSet
  {
    get
    {
      if (ViewState[kMasterDataSet] != null)
      {
        return (ViewState[kMasterDataSet] as DataSet);
      }
      else
      { return null; }
    }
    set
    {
      ViewState[kMasterDataSet] = value;
    }
  }
  /// <summary>
  /// The filtered summary list bound to grdMasterView. Paging rebinds only while this is non-null.
  /// </summary>
  private DataSet vsDataSet
  {
    get
    {
      if (ViewState[kDataSet] != null)
      {
        return (ViewState[kDataSet] as DataSet);
      }
      else
      { return null; }
    }
    set
    {
      ViewState[kDataSet] = value;
    }
  }
  #endregion
  #region "Page Event"

  protected void Page_Load(object sender, EventArgs e)
  {
    try
    {
      // Requests whose session has no company name are sent to the login page.
      if (string.IsNullOrEmpty(SessionManager.CompanyName))
      {
        Response.Redirect("~/LogIn.aspx");
      }
      // Hidden on every request, so a message shows only on the request that raised it.
      MessageBox.Visible = false;
      // First request only: set the header, load the list and show the list card.
      if (!Page.IsPostBack)
      {
        #region "Header text"
        string lsMenuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
        string pereantmenu = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
        // Both header labels are set only when a menu name was found.
        if (!string.IsNullOrEmpty(lsMenuName))
        {
          lblheader.Text = lsMenuName;
          lblheader2.Text = pereantmenu;
        }
        #endregion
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
  #endregion
  #region "Methods"
  /// <summary>
  /// true shows the list card and hides the input card; false does the reverse, so only one is
  /// visible at a time.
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
  /// <summary>
  /// The first detail row supplies the employee name and the summary ID that becomes vsMasterID.
  /// With no rows the grid is cleared, but vsMasterID keeps whatever value it had.
  /// </summary>
  private void FillTravellingVoucherGridView(Guid TravellingVoucherSummeryID)
  {
    try
    {
      vsMasterDataSet = InformationManager.GetTravellingVoucherDetailForFinance(TravellingVoucherSummeryID);
      if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 &&  vsMasterDataSet.Tables[0].Rows.Count > 0)
      {
        txtEmployeeName.Text = vsMasterDataSet.Tables[0].Rows[0]["Employee Name"].ToString();
        vsMasterID = GenericConversion.ConvertToGUID(vsMasterDataSet.Tables[0].Rows[0]["TravellingVoucherSummaryID"].ToString());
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
      // Summaries for the session employee are filtered by the search text on the two named
      // columns. An empty result binds null so the grid renders empty.
      vsDataSet = Helper.Search(InformationManager.GetTravellingVoucherSummaryForFinance(SessionManager.EmployeeID), txtSearch.Text, "Voucher No", "Employee Name");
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
  /// Resetting vsMasterID to Guid.Empty makes Save refuse until another voucher is opened.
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
  #region "Button And Function Event"
  protected void btnSave_Click(object sender, EventArgs e)
  {
    try
    {
      // Requires lnkUpdate_Click to have loaded a voucher first.
      if (vsMasterID == Guid.Empty)
      {
        MessageBox.Show(Message.MessageType.Error, "Please Contact to Branch !");
        return;
      }

      // Resolves the employee from the code Helper.GetCode takes from the name text; Guid.Empty
      // stops the save.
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
      Label lblReportingApproveAmount;
      Label lblTravellingVoucherDetailID;
      TextBox txtApproveAmount;
      // Every row is validated before anything is written, so one over-limit row stops the save
      // with no writes. Only a strictly greater amount is rejected: with a reporting amount of
      // 500, 600 fails and 500 passes.
      for (int i = 0; i < grdTransaction.Rows.Count; i++)
      {
        lblReportingApproveAmount = (Label)grdTransaction.Rows[i].FindControl("lblReportingApproveAmount");
        lblTravellingVoucherDetailID = (Label)grdTransaction.Rows[i].FindControl("lblTravellingVoucherDetailID");
        txtApproveAmount = (TextBox)grdTransaction.Rows[i].FindControl("txtApproveAmount");
        if (GenericConversion.ConvertToDecimal(txtApproveAmount.Text) > GenericConversion.ConvertToDecimal(lblReportingApproveAmount.Text))
        {
          MessageBox.Show(Message.MessageType.Error, "Approve Amount cannaot be grater then Reporting Approve Amount !");
          txtApproveAmount.Focus();
          return;
        }
      }

      Guid FinanceEmployeeID = Guid.Empty;
      // The EmployeeID of the first returned row becomes the summary's ForwardToFinance; no rows
      // means the save stops.
      DataSet dsForwardEmployee = InformationManager.GetFinanceEmployee(SessionManager.EmployeeID, SessionManager.OfficeID, SessionManager.IsHeadOffice);
      if (dsForwardEmployee != null && dsForwardEmployee.Tables.Count > 0 && dsForwardEmployee.Tables[0].Rows.Count > 0)
      {
        FinanceEmployeeID = GenericConversion.ConvertToGUID(dsForwardEmployee.Tables[0].Rows[0]["EmployeeID"].ToString());
      }

      if (FinanceEmployeeID == Guid.Empty)
      {
        MessageBox.Show(Message.MessageType.Error, "Finance Employee not Prasent !");
        return;
      }


      // The summary row is stamped here but written only after the detail loop. An exception in
      // the loop jumps to the catch and skips that write.
      DataRow row = InformationManager.GetDataRow("EMS_TravellingVoucherSummary", "TravellingVoucherSummaryID",vsMasterID.ToString()); 
      row["ModifiedBy"] = SessionManager.EmployeeID;
      row["ModifiedOn"] = DateTime.Now;
      row["ForwardToFinance"] = FinanceEmployeeID;
      row["IsFinanceApprove"] = true;

      for (int i = 0; i < grdTransaction.Rows.Count; i++)
      {
        lblReportingApproveAmount = (Label)grdTransaction.Rows[i].FindControl("lblReportingApproveAmount");
        lblTravellingVoucherDetailID = (Label)grdTransaction.Rows[i].FindControl("lblTravellingVoucherDetailID");
        txtApproveAmount = (TextBox)grdTransaction.Rows[i].FindControl("txtApproveAmount");

        // Each detail row is fetched by the ID in the row's hidden label, then updated on its own
        // with the approved amount.
        DataRow rowD = InformationManager.GetDataRow("EMS_TravellingVoucherDetail", "TravellingVoucherDetailID", lblTravellingVoucherDetailID.Text.ToString());
        rowD["IsFinanceApprove"] = true;
        rowD["FinanceApproveAmount"] = GenericConversion.ConvertToDecimal(txtApproveAmount.Text);
        TransactionManager.Update(rowD, "EMS_TravellingVoucherDetail");
      }
      TransactionManager.Update(row, "EMS_TravellingVoucherSummary");
      MessageBox.Show(Message.MessageType.Success, "SUCCESS");

      // Reuses the cancel handler to clear the form, reload the list and show the list card.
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
  }
  /// <summary>
  /// Setting the new page index before FillMasterGridView makes the rebind show that page, with the
  /// current search text applied again.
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

  protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
  {
    try
    {
      // Hides the cell at index 2 in the header and data rows only; other row types keep it.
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
  /// <summary>
  /// The clicked link's CommandArgument carries the summary ID. The input card is shown even if
  /// loading failed, because FillTravellingVoucherGridView handles its own errors.
  /// </summary>
  protected void lnkUpdate_Click(object sender, EventArgs e)
  {
    try
    {
      try
      {
        LinkButton lbtn = sender as LinkButton;
        Guid TravellingVoucherSummeryID = GenericConversion.ConvertToGUID(lbtn.CommandArgument);
        FillTravellingVoucherGridView(TravellingVoucherSummeryID);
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
