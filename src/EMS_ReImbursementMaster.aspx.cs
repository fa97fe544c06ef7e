/*
 * Runs the page that lists, adds, edits and exports reimbursement heads, each a code, a name and
 * an active flag. GetData loads every head into a DataSet kept in view state, and FillGridView
 * binds it to the grid, filtered by the search box when that holds text. Adding and updating write
 * a row through TransactionManager and then call GetData and FillGridView again so the grid shows
 * the change. The edit link stores the chosen HeadID in view state, and ViewRecord fills the input
 * card from the cached DataSet. Export applies the same filter as the grid.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CeaseFireLibrary;

public partial class EMS_ReImbursementMaster : System.Web.UI.Page
{
    #region ViewState
    /// <summary>
    /// View-state keys behind the two properties below, so the selected ID and the loaded list
    /// survive postbacks.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    #endregion
    #region ViewState property
    /// <summary>
    /// Returns Guid.Empty when nothing is stored. ClearControl resets it to Empty, and
    /// btnUpdate_Click refuses to run while it is Empty.
    /// </summary>
    private System.Guid vsMasterID
    {
        get
        {
            if (ViewState[kMasterID] != null)
            {
                return new Guid(ViewState[kMasterID].ToString());
            }
            return Guid.Empty;
        }
        set { ViewState[kMasterID] = value; }
    }

    /// <summary>
    /// Stays null until GetData succeeds. Paging, searching, ViewRecord and export read this cached
    /// copy instead of querying again.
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

    #endregion
    #region Page Load
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Sends the user to the login page when the session carries no company name.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }

            // Runs on every request and picks the Enter-key chain from htmlSave.Visible as it
            // stands at this point.
            SetCtrlFocus();

            // Reset on each request before any event handler runs, so only a message shown during
            // this request remains.
            MessageBox.Visible = false;

            if (!Page.IsPostBack)
            {
                string menuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                string menuParentName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                // Both header labels change only when a menu name is found; otherwise the markup
                // text stays.
                if (!string.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = menuParentName;
                }

                // First load opens in list mode with the Add button hidden and the form set for
                // insert, not update.
                Card(false);
                btnAdd.Visible = false;
                GetData();
                FillGridView();

                htmlSave.Visible = true;
                htmlUpdate.Visible = false;
                this.trActive.Visible = false;
                txtSearch.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion
    #region Methods
    /// <summary>
    /// Only one of the two cards is visible at a time: true shows the input form, false shows the
    /// list.
    /// </summary>
    private void Card(bool flag)
    {
        cardInput.Visible = flag;
        cardList.Visible = !flag;

    }
    private void GetData()
    {
        try
        {
            // When this throws, the error is shown and the previous DataSet stays in view state.
            this.vsMasterDataSet = InformationManager.GetReImbursementMaster();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }
    /// <summary>
    /// Escapes text for a DataTable.Select LIKE pattern. A quote is doubled, and brackets, '*' and
    /// '%' are wrapped in brackets so they match literally. Example: A%B' becomes A[%]B''. Null or
    /// empty input is returned unchanged.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char ch in value)
        {
            if (ch == '\'')
            {
                sb.Append("''");
            }
            else if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
            {
                sb.Append('[').Append(ch).Append(']');
            }
            else
            {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }
    private void FillGridView()
    {
        try
        {
            // An empty or missing list clears the grid and hides export. Otherwise the grid shows
            // either the filtered rows or the whole set.
            if (this.vsMasterDataSet != null && this.vsMasterDataSet.Tables.Count > 0 && this.vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(this.txtSearch.Text))
                {
                    string search = EscapeFilterValue(this.txtSearch.Text);
                    // Matches rows whose Head Code or Head Name starts with the search text. The
                    // length check matters because CopyToDataTable throws on an empty sequence.
                    DataRow[] dr = this.vsMasterDataSet.Tables[0].Select("[Head Code] like '" + search + "%'" + "or [Head Name] like '" + search + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        this.grdMasterView.DataSource = dr.CopyToDataTable();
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
                    // Binding the DataSet itself shows its first table.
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
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// In insert mode, Enter moves from code to name to Save. In edit mode it moves from name to
    /// the active checkbox to Update. In the search box, Enter presses Search.
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtHeadCode, txtHeadName);
        if (htmlSave.Visible)
        {
            EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtHeadName, htmlSave);
        }
        else
        {
            EnterKeyHelper.AddAttributesTxtBoxToChkBox(txtHeadName, chkIsActive);
            EnterKeyHelper.AddAttributesChkBoxToHtmlButton(chkIsActive, htmlUpdate);
        }

        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }
    /// <summary>
    /// Puts the form back into insert mode and sets the ID to Empty, so Update is refused until a
    /// row is picked again.
    /// </summary>
    private void ClearControl()
    {

        //--Control Enable/Disable
        this.htmlUpdate.Visible = false;
        this.trActive.Visible = false;
        this.htmlSave.Visible = true;
        //--vsID
        this.vsMasterID = Guid.Empty;

        ////Control Clear
        this.txtHeadCode.Text = string.Empty;
        this.txtHeadName.Text = string.Empty;
        this.txtHeadName.Focus();
    }
    #endregion
    #region Save

    /// <summary>
    /// Both fields must be non-empty. The new head gets a fresh Guid and upper-cased text, and it
    /// always starts active.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(txtHeadCode.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Enter Head Code !");
                txtHeadCode.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtHeadName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Enter Head Name !");
                txtHeadName.Focus();
                return;
            }
            DataRow drMaster = TransactionManager.CreateDataRow("EMS_ReImbursementMaster");
            drMaster["HeadID"] = Guid.NewGuid();
            drMaster["HeadCode"] = this.txtHeadCode.Text.ToUpper();
            drMaster["HeadName"] = this.txtHeadName.Text.ToUpper();
            drMaster["IsActive"] = true;
          
            TransactionManager.Save(drMaster, "EMS_ReImbursementMaster");

            MessageBox.Show(Message.MessageType.Success, "Record added successfully !");

            // The form is cleared before SetCtrlFocus so the insert-mode Enter chain is wired.
            // Reloading afterwards makes the new row appear in the grid.
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();


        }
        catch (Exception ex)
        {
            // The grid is refreshed even after a failure. Errors from that refresh are swallowed
            // so the original message is the one shown.
            try
            {
                GetData();
                FillGridView();
            }
            catch (Exception)
            {

            }
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }



    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                txtHeadName.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtHeadCode.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Enter Head Code !");
                txtHeadCode.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtHeadName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Enter Head Name !");
                txtHeadName.Focus();
                return;
            }

            // Fetches the stored row by HeadID rather than using the view-state copy, then
            // overwrites code, name and active flag.
            DataRow drMaster = InformationManager.GetDataRow("EMS_ReImbursementMaster", "HeadID", vsMasterID.ToString());

            //--PK with FK
            drMaster["HeadID"] = vsMasterID;
            drMaster["HeadCode"] = this.txtHeadCode.Text.ToUpper();
            drMaster["HeadName"] = this.txtHeadName.Text.ToUpper();
            drMaster["IsActive"] = this.chkIsActive.Checked;

            TransactionManager.Update(drMaster, "EMS_ReImbursementMaster");

            MessageBox.Show(Message.MessageType.Success, "Record updated successfully !");
            // After a successful update the page returns to the list card with fresh data and
            // focus on search.
            ClearControl();
            SetCtrlFocus();
            Card(false);
            GetData();
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtHeadName.Focus();
        }
    }
    #endregion
    #region Control Events
    /// <summary>
    /// Drops any edit in progress and returns to the list without saving.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            Card(false);
            SetCtrlFocus();
            DisableEnable(true);
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtHeadName.Focus();
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            Card(true);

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
            LinkButton lb = sender as LinkButton;
            // The link's CommandArgument carries the HeadID of its grid row.
            this.vsMasterID = GenericConversion.ConvertToGUID(lb.CommandArgument);
            ViewRecord();
            // The page switches to edit mode before SetCtrlFocus, so Enter is wired through the
            // active checkbox to Update.
            htmlSave.Visible = false;
            htmlUpdate.Visible = true;
            this.trActive.Visible = true;
            SetCtrlFocus();
            DisableEnable(true);
            Card(true);
            txtHeadCode.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.ToString());
        }
    }
    #endregion
    #region Grid EventS
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (this.vsMasterDataSet != null)
            {

                // FillGridView is called again so the new page keeps the current search filter.
                this.grdMasterView.PageIndex = e.NewPageIndex;
                this.FillGridView();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtHeadName.Focus();
        }
    }
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                // Hides the cell at index 1 in header and data rows together so the columns stay
                // aligned. Other row types are left alone.
                e.Row.Cells[1].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtHeadName.Focus();
        }
    }
    private void ViewRecord()
    {
        // Reads the cached DataSet, whose columns use display names such as Head Code and Active.
        // When no row matches, the fields keep their previous values.
        DataRow[] row = this.vsMasterDataSet.Tables[0].Select("[HeadID]= '" + this.vsMasterID + "'");
        if (row != null && row.Length > 0)
        {
            this.txtHeadCode.Text = row[0]["Head Code"].ToString();
            this.txtHeadName.Text = row[0]["Head Name"].ToString();

            // Active text equal to YES in any letter case ticks the checkbox; any other value
            // clears it.
            if (row[0]["Active"].ToString().ToUpper() == "YES")
            {
                chkIsActive.Checked = true;
            }
            else
            {
                chkIsActive.Checked = false;
            }

            txtHeadName.Focus();
            SetCtrlFocus();
        }
    }
    /// <summary>
    /// Turns the code, name and active inputs on or off together.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtHeadCode.Enabled = flag;
        txtHeadName.Enabled = flag;
        chkIsActive.Enabled = flag;

    }
    #endregion

    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.vsMasterDataSet != null)
            {
                // A clone has the same columns and no rows, so it is the fallback when the search
                // matches nothing.
                DataTable dt = this.vsMasterDataSet.Tables[0].Clone();
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // The same code-or-name filter as the grid, so the sheet holds the rows on screen.
                    string search = EscapeFilterValue(this.txtSearch.Text);
                    DataRow[] dr = this.vsMasterDataSet.Tables[0].Select("[Head Code] like '" + search + "%'" + "or [Head Name] like '" + search + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        dt = dr.CopyToDataTable();
                    }
                }
                else
                {
                    dt = vsMasterDataSet.Tables[0].Copy();

                }

                // When the search matches nothing, dt stays the empty list and an empty sheet is sent.
                DataColumn dtc = dt.Columns.Add("SL#", typeof(int));
                dtc.SetOrdinal(0);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["SL#"] = i + 1;
                }

                ExportToExcel.ConvertDtToExcel(dt, "EMS_ReImbursementMaster", "");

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

            // Rebinds with the current search text, so an empty box shows every head.
            this.FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
}
