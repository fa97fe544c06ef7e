/*
 * Runs a page that links a designation to the transport modes allowed for it. The master list
 * comes from InformationManager, is kept in view state and is filtered by search text, so
 * searching, paging and export reuse it without another fetch. Adding goes through btnAdd, then
 * btnProcess, which checks the designation and fills a checkbox grid of modes, then btnSave, which
 * writes one record per checked mode. Editing starts in lnkUpdate, which loads the selected
 * designation's modes and stores its ID, and ends in btnUpdate, which deletes the old rows and
 * bulk-inserts the checked ones in one transaction. After either write succeeds, the page goes
 * back to the list card and reloads the master data.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using CeaseFireLibrary;

public partial class EMS_DesignationWiseTransportMode : System.Web.UI.Page
{
    /// <summary>
    /// View state keys; each property below reads and writes its value only through its own key.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kTransportModeDataSet = "vsTransportModeDataSet";
    private const string kMasterID = "vsMasterID";
    #region "Properties"
    /// <summary>
    /// ID of the record picked in lnkUpdate, stored as a Guid and read back by parsing its string
    /// form. It reads as Guid.Empty until set, and after ClearControl, which btnUpdate takes to
    /// mean no record was chosen.
    /// </summary>
    private Guid vsMasterID
    {
        set
        {
            ViewState[kMasterID] = value;
        }
        get
        {
            if (ViewState[kMasterID] != null)
            {
                return new Guid(ViewState[kMasterID].ToString());
            }
            return Guid.Empty;
        }
    }
    /// <summary>
    /// Master list as returned by InformationManager, kept in view state so it goes out with the
    /// page and returns on each postback. Search, paging and export filter this copy instead of
    /// fetching again.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        set
        {
            ViewState[kMasterDataSet] = value;
        }
        get
        {
            if (ViewState[kMasterDataSet] != null)
            {
                return ViewState[kMasterDataSet] as DataSet;
            }
            return null;
        }
    }
    /// <summary>
    /// Filled by btnProcess with the full transport mode list that it binds to the checkbox grid.
    /// </summary>
    private DataSet vsTransportModeDataSet
    {
        set
        {
            ViewState[kTransportModeDataSet] = value;
        }
        get
        {
            if (ViewState[kTransportModeDataSet] != null)
            {
                return ViewState[kTransportModeDataSet] as DataSet;
            }
            return null;
        }
    }
    #endregion
    #region "Events"
    /// <summary>
    /// Sends users without a company name in session to the login page before any other work.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            // Runs on every request because Enter-key wiring depends on whether the page is in
            // save or update mode at that moment.
            SetCtrlFocus();
            this.MessageBox.Visible = false;
            // First request only: shows the list card, loads and binds the master data, and starts
            // in save mode with the action buttons hidden.
            if (!this.IsPostBack)
            {
                string menuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                string parentMenuName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                if (!string.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = parentMenuName;
                }
                Card(false);
                GetData();
                FillGridView();
                buttonGroup.Visible = false;
                htmlSave.Visible = true;
                htmlUpdate.Visible = false;
                txtSearch.Focus();
            }
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion
    #region "Methods"
    /// <summary>
    /// Switches between the input card and the list card; exactly one of the two is visible after a
    /// call.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            this.cardInput.Visible = flag;
            this.cardList.Visible = !flag;
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.ToString());
        }
    }
    /// <summary>
    /// Replaces the cached master list. On failure a message is shown and the cache keeps its
    /// earlier value.
    /// </summary>
    private void GetData()
    {
        try
        {
            vsMasterDataSet = InformationManager.GetDesignationWiseTransportMode();
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Makes text safe to place inside a quoted DataTable.Select LIKE pattern. '[', ']', '*' and
    /// '%' are wrapped in brackets so they match literally instead of acting as wildcards, and a
    /// single quote is doubled so it cannot end the string literal. For example, A%B's becomes
    /// A[%]B''s.
    /// </summary>
    private static string EscapeLikeValue(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
        foreach (char ch in value)
        {
            if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
            {
                sb.Append('[').Append(ch).Append(']');
            }
            else if (ch == '\'')
            {
                sb.Append("''");
            }
            else
            {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Binds the master grid in one of three ways: nothing when the cache is missing or empty, only
    /// rows whose Transport Mode starts with the search text, or the whole cached set. The export
    /// link is shown only when rows were bound, so export and the grid stay in step.
    /// </summary>
    private void FillGridView()
    {
        try
        {
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // Prefix match: the trailing % makes "Bu" match "Bus" and "Business" but not
                    // "Airbus".
                    DataRow[] drs = vsMasterDataSet.Tables[0].Select("[Transport Mode] like '" + EscapeLikeValue(txtSearch.Text) + "%'");
                    if (drs != null && drs.Length > 0)
                    {
                        this.grdMasterView.DataSource = drs.CopyToDataTable<DataRow>();
                        this.grdMasterView.DataBind();
                        lnkExport.Visible = true;
                    }
                    else
                    {
                        this.grdMasterView.DataSource = null;
                        this.grdMasterView.DataBind();
                        lnkExport.Visible = false;
                    }
                }
                else
                {
                    // Binding the DataSet itself lets the GridView take its first table, the same
                    // table the filter branch reads.
                    this.grdMasterView.DataSource = this.vsMasterDataSet;
                    this.grdMasterView.DataBind();
                    lnkExport.Visible = true;
                }
            }
            else
            {
                this.grdMasterView.DataSource = null;
                this.grdMasterView.DataBind();
                lnkExport.Visible = false;
            }            
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Pressing Enter in the designation box triggers Process in save mode and Update in edit mode.
    /// Pressing Enter in the search box always triggers Search.
    /// </summary>
    private void SetCtrlFocus()
    {
        if (htmlSave.Visible)
        {
            EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtDesignationName, htmlProcess);
        }
        else
        {
            EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtDesignationName, htmlUpdate);
        }
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }
    /// <summary>
    /// Returns the input card to save mode. Clearing vsMasterID makes btnUpdate refuse to run until
    /// a record is picked again.
    /// </summary>
    private void ClearControl()
    {
        htmlUpdate.Visible = false;
        htmlSave.Visible = true;

        vsMasterID = Guid.Empty;
        grdTransportMode.DataSource = null;
        grdTransportMode.DataBind();
        this.txtDesignationName.Text = string.Empty;
        this.txtDesignationName.Focus();
    }
    /// <summary>
    /// Resolves the typed designation to an ID, checks every checked row, and then writes one
    /// record per checked mode.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            Guid designationID = PKMaster.GetDesignationID(Helper.GetName(txtDesignationName.Text));
            if (designationID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Designation Name !");
                this.txtDesignationName.Focus();
                return;
            }
            Guid transportModeID = Guid.Empty;
            Label lblTransportModeID, lblTransportModeName;
            CheckBox chkSelectTransportMode;
            // The first pass only validates, so a row whose hidden ID label does not parse stops
            // the save before anything is written.
            foreach (GridViewRow grv in this.grdTransportMode.Rows)
            {
                chkSelectTransportMode = (CheckBox)grv.FindControl("chkSelectTransportMode");
                if (chkSelectTransportMode.Checked)
                {
                    lblTransportModeID = (Label)grv.FindControl("lblTransportModeID");
                    lblTransportModeName = (Label)grv.FindControl("lblTransportModeName");
                    transportModeID = lblTransportModeID.Text.ConvertToGUID();
                    if (transportModeID == Guid.Empty)
                    {
                        MessageBox.Show(Message.MessageType.Error, "Error in getting id of: " + lblTransportModeName.Text + " !");
                        return;
                    }
                }
            }

            bool isChecked = false;
            // Called once for the designation, before any per-row save.
            TransactionManager.UpdateDesignationWiseTranspostMode(designationID, SessionManager.EmployeeID);
            // The second pass repeats the ID check and saves each checked mode; isChecked records
            // whether at least one row was written.
            foreach (GridViewRow grv in this.grdTransportMode.Rows)
            {
                chkSelectTransportMode = (CheckBox)grv.FindControl("chkSelectTransportMode");
                if (chkSelectTransportMode.Checked)
                {
                    lblTransportModeID = (Label)grv.FindControl("lblTransportModeID");
                    lblTransportModeName = (Label)grv.FindControl("lblTransportModeName");
                    transportModeID = lblTransportModeID.Text.ConvertToGUID();
                    if (transportModeID == Guid.Empty)
                    {
                        MessageBox.Show(Message.MessageType.Error, "Error in getting id of: " + lblTransportModeName.Text + " !");
                        return;
                    }
                    TransactionManager.SaveDesignationWiseTranspostMode(designationID, transportModeID,
                        chkSelectTransportMode.Checked, SessionManager.EmployeeID);
                    isChecked = true;
                }
            }
            if(isChecked)
            {
                MessageBox.Show(Message.MessageType.Information, "Record Save Successfully !");
                ClearControl();
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "Please select Transport Mode Name !");
                return;
            }
            // Full reset after a successful save: back to the list card with a fresh master list,
            // so the new designation appears.
            ClearControl();
            this.SetCtrlFocus();
            DisableEnable(true);
            grdTransportMode.DataSource = null;
            grdTransportMode.DataBind();
            this.Card(false);
            GetData();
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Needs a record picked through lnkUpdate. The designation is looked up again from the text
    /// box, which edit mode has disabled, so it is still the picked name.
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                txtDesignationName.Focus();
                return;
            }
            Guid designationID = PKMaster.GetDesignationID(Helper.GetName(txtDesignationName.Text));
            if (designationID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Designation Name !");
                this.txtDesignationName.Focus();
                return;
            }
            Guid transportModeID = Guid.Empty;
            Label lblTransportModeID, lblTransportModeName;
            CheckBox chkSelectTransportMode;
            // Validates every checked row before the table is built or the transaction is opened.
            foreach (GridViewRow grv in this.grdTransportMode.Rows)
            {
                chkSelectTransportMode = (CheckBox)grv.FindControl("chkSelectTransportMode");
                if (chkSelectTransportMode.Checked)
                {
                    lblTransportModeID = (Label)grv.FindControl("lblTransportModeID");
                    lblTransportModeName = (Label)grv.FindControl("lblTransportModeName");
                    transportModeID = lblTransportModeID.Text.ConvertToGUID();
                    if (transportModeID == Guid.Empty)
                    {
                        MessageBox.Show(Message.MessageType.Error, "Error in getting id of: " + lblTransportModeName.Text + " !");
                        return;
                    }
                }
            }

            //Process Along bulk copy for existing records delete first then save for the selected DesignationWise
            DataTable dtDesignationWiseTranspostMode = TransactionManager.CreateDataTable("EMS_DesignationWiseTranspostModeMaster");
            // Each checked mode becomes a new row with a fresh primary key. IsActive is always
            // true here because unchecked rows are skipped. Created and modified fields get the
            // same user and the local server time.
            foreach (GridViewRow grv in this.grdTransportMode.Rows)
            {
                chkSelectTransportMode = (CheckBox)grv.FindControl("chkSelectTransportMode");
                if (chkSelectTransportMode.Checked)
                {
                    lblTransportModeID = (Label)grv.FindControl("lblTransportModeID");
                    lblTransportModeName = (Label)grv.FindControl("lblTransportModeName");
                    transportModeID = lblTransportModeID.Text.ConvertToGUID();
                    if (transportModeID == Guid.Empty)
                    {
                        MessageBox.Show(Message.MessageType.Error, "Error in getting id of: " + lblTransportModeName.Text + " !");
                        return;
                    }
                    DataRow dr = dtDesignationWiseTranspostMode.NewRow();
                    dr["DesignationWiseTranspostModeID"] = Guid.NewGuid();
                    dr["DesignationID"] = designationID;
                    dr["TransportModeID"] = lblTransportModeID.Text;
                    dr["IsActive"] = chkSelectTransportMode.Checked;
                    dr["CreatedBy"] = SessionManager.EmployeeID;
                    dr["CreatedOn"] = DateTime.Now;
                    dr["ModifiedBy"] = SessionManager.EmployeeID;
                    dr["ModifiedOn"] = DateTime.Now;
                    dtDesignationWiseTranspostMode.Rows.Add(dr);
                }
            }
            // With no checked rows nothing is deleted, so the existing mapping stays as it is.
            if (dtDesignationWiseTranspostMode != null && dtDesignationWiseTranspostMode.Rows.Count > 0)
            {
                // Delete and bulk insert share one transaction, so the old rows disappear only if
                // the new ones are written as well. The commit happens only after both succeed.
                System.Data.Common.DbTransaction dbTrans = TransactionManager.CreateTransaction();
                try
                {
                    TransactionManager.DeleteDesignationWiseTranspostMode(designationID, dbTrans);
                    TransactionManager.SaveThroughSQLBulkCopy(dtDesignationWiseTranspostMode, "EMS_DesignationWiseTranspostModeMaster", dbTrans);
                    dbTrans.Commit();
                    MessageBox.Show(Message.MessageType.Information, "Record Update Successfully !");
                    ClearControl();
                    this.SetCtrlFocus();
                    DisableEnable(true);
                    grdTransportMode.DataSource = null;
                    grdTransportMode.DataBind();
                    this.Card(false);
                    GetData();
                    FillGridView();
                    txtSearch.Focus();
                }
                catch (Exception ex)
                {
                    // Rolls back only while the transaction still has a connection. A
                    // DbTransaction that has already been committed or rolled back reports a null
                    // connection.
                    if (dbTrans != null && dbTrans.Connection != null)
                    {
                        dbTrans.Rollback();
                    }
                    MessageBox.Show(Message.MessageType.Error, ex.Message);
                    // Returning here keeps the outer handler from showing a second message.
                    return;
                }
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "Please select Transport Mode Name !");
                return;
            }
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDesignationName.Focus();
        }
    }
    /// <summary>
    /// Drops any edit in progress, hides the action buttons and reloads the list from the source,
    /// so it also picks up changes made elsewhere.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            this.ClearControl();
            this.Card(false);
            this.SetCtrlFocus();
            DisableEnable(true);
            buttonGroup.Visible = false;
            this.GetData();
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Opens an empty input card in save mode. The second cancel button is shown here and hidden in
    /// edit mode.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            this.Card(true);
            this.btnCancel2.Visible = true;
            txtDesignationName.Focus();
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// CommandArgument holds the ID and the designation name separated by '|'. For example,
    /// "guid|Manager" puts "Manager" in the text box and stores the guid in vsMasterID.
    /// </summary>
    protected void lnkUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton lnk = sender as LinkButton;
            string strDetail = lnk.CommandArgument;
            string[] strDetailarr = strDetail.Split('|');
            txtDesignationName.Text = strDetailarr[1];
            vsMasterID = strDetailarr[0].ConvertToGUID();
            //Get data of DesignationWiseTransportMode for selected designation 
            DataSet grdDs = InformationManager.GetDesignationWiseTransportMode(vsMasterID);
            this.grdTransportMode.DataSource = grdDs;
            this.grdTransportMode.DataBind();

            this.btnCancel2.Visible = false;
            htmlSave.Visible = false;
            htmlUpdate.Visible = true;
            SetCtrlFocus();
            // Locks the designation box and the Process button so the designation cannot change
            // during an edit. Only the checked modes can be changed.
            DisableEnable(false);
            Card(true);
            buttonGroup.Visible = true;
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.ToString());
        }
    }
    /// <summary>
    /// Rebinds from the cache with the new page index. The search filter still applies, so paging
    /// stays within the filtered rows.
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                this.grdMasterView.PageIndex = e.NewPageIndex;
                this.FillGridView();
            }
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Hides the third column in both header and data rows so the headers stay lined up
            // with the data. Other row types are left as they are.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
            }
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// true allows entering a designation and pressing Process; false locks both.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtDesignationName.Enabled = flag;
        htmlProcess.Disabled = !flag;
    }
    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if(vsMasterDataSet != null)
            {
                // Clone copies only the columns. When a search matches nothing, the export is an
                // empty sheet that still has headers.
                DataTable dt = vsMasterDataSet.Tables[0].Clone();
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    DataRow[] drs = vsMasterDataSet.Tables[0].Select("[Transport Mode] like '" + EscapeLikeValue(txtSearch.Text) + "%'");
                    if (drs != null && drs.Length > 0)
                    {
                        dt = drs.CopyToDataTable<DataRow>();
                    }
                }
                else
                {
                    dt = vsMasterDataSet.Tables[0].Copy();
                }
                // Adds a serial number as the first column, counting from 1 in current row order,
                // so three rows get 1, 2 and 3.
                dt.Columns.Add("SL#", System.Type.GetType("System.Int32")).SetOrdinal(0);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["SL#"] = i + 1;
                }
                ExportToExcel.ConvertDtToExcel(dt, "EMS_TransportModeMaster", "");
            }            
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion
    /// <summary>
    /// Filters the cached list again without fetching. The grid's current page index is not reset.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    //Function for Select All TransportMode Items CheckBox
    protected void chkSelectAllTransportMode_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // Copies the header checkbox state to every row's checkbox; only the current grid rows
            // are affected.
            CheckBox chk = (CheckBox)this.grdTransportMode.HeaderRow.FindControl("chkSelectAllTransportMode");
            if (chk.Checked == true)
            {
                foreach (GridViewRow grv in this.grdTransportMode.Rows)
                {
                    CheckBox chkSelectTransportMode = (CheckBox)grv.FindControl("chkSelectTransportMode");
                    chkSelectTransportMode.Checked = true;
                }
            }
            else
            {
                foreach (GridViewRow grv in this.grdTransportMode.Rows)
                {
                    CheckBox chkSelectTransportMode = (CheckBox)grv.FindControl("chkSelectTransportMode");
                    chkSelectTransportMode.Checked = false;
                }
            }
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Step between typing a designation and choosing modes. Input is locked first, and every
    /// failing check unlocks it and hides the action buttons.
    /// </summary>
    protected void btnProcess_Click(object sender, EventArgs e)
    {
        DisableEnable(false);
        Guid designationID = PKMaster.GetDesignationID(Helper.GetName(txtDesignationName.Text));
        if (designationID == Guid.Empty)
        {
            MessageBox.Show(Message.MessageType.Error, "Please check Designation Name !");
            DisableEnable(true);
            buttonGroup.Visible = false;
            this.txtDesignationName.Focus();
            return;
        }
        // A true result is treated as the designation already having a mapping, so a second set
        // for it is refused.
        if(TransactionManager.ValidateDesignationWiseTranspostMode(designationID))
        {
            MessageBox.Show(Message.MessageType.Error, "Duplicate Designation Name Not Allow !");
            DisableEnable(true);
            buttonGroup.Visible = false;
            this.txtDesignationName.Focus();
            return;
        }
        // Loads every transport mode. The action buttons appear only when there is at least one
        // mode to choose.
        vsTransportModeDataSet = InformationManager.GetTransportModeCodeName();
        if (vsTransportModeDataSet != null && vsTransportModeDataSet.Tables.Count>0 && vsTransportModeDataSet.Tables[0].Rows.Count > 0)
        {
            grdTransportMode.DataSource = vsTransportModeDataSet;
            grdTransportMode.DataBind();
            buttonGroup.Visible = true;
        }
        else
        {
            grdTransportMode.DataSource = null;
            grdTransportMode.DataBind();
            MessageBox.Show(Message.MessageType.Error, "Please check Transport Mode Master !");
        }
    }
}
