/*
 * Maintains the purpose master list. The first request reads every purpose into view state and
 * binds it to a grid; search, paging and export then filter that cached copy instead of reading
 * again. Adding and editing share one input card, shown in place of the list by Card, and
 * whichever of htmlSave or htmlUpdate is visible marks the mode. Save and update each write one
 * row through TransactionManager, then call btnCancel_Click, which resets the form, reloads the
 * data and rebinds the grid. vsMasterID holds the record picked for editing, with Guid.Empty
 * meaning none.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CeaseFireLibrary;



public partial class EMS_PurposeMaster : System.Web.UI.Page
{
    /// <summary>
    /// View-state keys used by the two properties below; each key keeps one value across postbacks.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";


    /// <summary>
    /// Id of the record opened for editing. The getter rebuilds the Guid from the stored value's
    /// string form and returns Guid.Empty when nothing is stored, which is also what ClearControl
    /// writes to mean no record is selected.
    /// </summary>
    private Guid vsMasterID
    {
        get
        {
            if (this.ViewState[kMasterID] != null)
            {
                return new Guid(this.ViewState[kMasterID].ToString());
            }
            else
            {
                return Guid.Empty;
            }
        }
        set
        {

            this.ViewState[kMasterID] = value;
        }
    }
    /// <summary>
    /// Result of the last GetData call, kept in view state so that search, paging, ViewRecord and
    /// export can use it across postbacks without another read. It is null until GetData succeeds.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (this.ViewState[kMasterDataSet] != null)
            {
                return this.ViewState[kMasterDataSet] as DataSet;
            }
            else
            {
                return null;
            }
        }
        set
        {
            this.ViewState[kMasterDataSet] = value;
        }
    }



    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            // Without a company name in the session, the user is sent to the login page.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            // This runs on every request, before the first-load block, so the Enter-key wiring is
            // applied on postbacks too.
            SetCtrlFocus();
            // Hides any earlier message; handlers that run later in the request show a new one.
            MessageBox.Visible = false;
            if (!Page.IsPostBack)
            {
                string strMasterName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                string strMasterNameWithParentMenuName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                // The header labels are set only when a menu name is found; otherwise they keep
                // their markup text.
                if (!string.IsNullOrEmpty(strMasterName))
                {
                    lblheader.Text = strMasterName;
                    lblheader2.Text = strMasterNameWithParentMenuName;
                }

                // The first load starts in list mode and save mode, with the list read once and
                // bound.
                Card(false);

                GetData();
                FillGridView();

                htmlSave.Visible = true;
                htmlUpdate.Visible = false;
                trActive.Visible = false;
                this.txtSearch.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }

    #region General Function
    #region Card's View Mode
    /// <summary>
    /// True shows the input card and hides the list; false does the reverse. Only one of the two is
    /// visible at a time.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            cardInput.Visible = flag;
            cardList.Visible = !flag;
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }
    #endregion

    /// <summary>
    /// Replaces the cache with a fresh read. If the read throws, the old value stays and the error
    /// is shown.
    /// </summary>
    private void GetData()
    {
        try
        {
            vsMasterDataSet = InformationManager.GetPurposeMaster();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }

    /// <summary>
    /// Binds the grid from the cache. With the search box empty, all rows are bound. Otherwise only
    /// rows whose Purpose starts with the text are bound. When the cache is null or has no rows,
    /// nothing is bound. The export link is shown only when rows were bound.
    /// </summary>
    private void FillGridView()
    {
        try
        {
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(this.txtSearch.Text))
                {
                    // The text is escaped so it stays inside the Select literal and its brackets and
                    // wildcards match as typed. For example, "TRA" matches "TRAINING".
                    DataRow[] dataRows = vsMasterDataSet.Tables[0].Select("[Purpose] like '" + Helper.EscapeLikeValue(this.txtSearch.Text) + "%'");

                    // CopyToDataTable throws when it is given no rows, so the empty result is
                    // handled separately.
                    if (dataRows != null && dataRows.Length > 0)
                    {
                        this.grdMasterView.DataSource = dataRows.CopyToDataTable();

                        this.grdMasterView.DataBind();
                        this.lnkExport.Visible = true;
                    }
                    else
                    {
                        this.grdMasterView.DataSource = null;
                        this.grdMasterView.DataBind();
                        this.lnkExport.Visible = false;
                    }
                }
                else
                {
                    // Binding the whole data set makes the grid use its first table.
                    this.grdMasterView.DataSource = vsMasterDataSet;
                    this.grdMasterView.DataBind();
                    this.lnkExport.Visible = true;
                }
            }
            else
            {
                this.grdMasterView.DataSource = null;
                this.grdMasterView.DataBind();
                this.lnkExport.Visible = false;
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }
    /// <summary>
    /// Wires the Enter key. In save mode the purpose box leads to htmlSave; in edit mode it leads
    /// to the active check box and then to htmlUpdate. The search box always leads to btnSearch.
    /// Callers run this after changing which button is visible.
    /// </summary>
    private void SetCtrlFocus()
    {
        if (htmlSave.Visible)
        {
            EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtPurpose, htmlSave);
        }
        else
        {
            EnterKeyHelper.AddAttributesTxtBoxToChkBox(txtPurpose, chkIsActive);
            EnterKeyHelper.AddAttributesChkBoxToHtmlButton(chkIsActive, htmlUpdate);
        }
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }

    /// <summary>
    /// Returns the form to save mode: the update controls are hidden, the selected id is cleared
    /// and the purpose box is emptied.
    /// </summary>
    private void ClearControl()
    {
        htmlUpdate.Visible = false;
        trActive.Visible = false;
        htmlSave.Visible = true;
        vsMasterID = Guid.Empty;

        txtPurpose.Text = string.Empty;
        txtPurpose.Focus();
    }
    #endregion

    #region Button Events
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Only an empty box is rejected; text made only of spaces passes.
            if (string.IsNullOrEmpty(txtPurpose.Text))
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Enter Purpose !");
                txtPurpose.Focus();
                return;
            }

            // A new record gets a fresh id and the purpose in upper case, and it is always stored
            // as active; the active check box is shown and read only when editing.
            DataRow row = TransactionManager.CreateDataRow("EMS_PurposeMaster");


            row["PurposeID"] = Guid.NewGuid();
            row["Purpose"] = txtPurpose.Text.ToUpper();
            row["IsActive"] = true;

            TransactionManager.Save(row, "EMS_PurposeMaster");
            MessageBox.Show(Message.MessageType.information, "Record added successfully !");
            // Reuses the cancel path to clear the form, reload the data and return to the list, so
            // the new record appears.
            btnCancel_Click(sender, e);
        }
        catch (Exception ex)
        {

            txtPurpose.Focus();
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(txtPurpose.Text))
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Enter Purpose !");
                txtPurpose.Focus();
                return;
            }


            // Reads the stored row by the id picked in lnkUpdate_Click. The purpose is upper-cased
            // as on save, and the active flag comes from the check box.
            DataRow row = InformationManager.GetDataRow("EMS_PurposeMaster", "PurposeID", vsMasterID.ToString());
            row["PurposeID"] = vsMasterID;
            row["Purpose"] = txtPurpose.Text.ToUpper();
            row["IsActive"] = chkIsActive.Checked;

            TransactionManager.Update(row, "EMS_PurposeMaster");

            MessageBox.Show(Message.MessageType.information, "Record updated successfully !");
            btnCancel_Click(sender, e);

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
            txtPurpose.Focus();
        }
    }

    /// <summary>
    /// Order matters here. ClearControl makes htmlSave visible before SetCtrlFocus runs, so the
    /// Enter key targets the save button; the data is then reloaded and rebound.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            SetCtrlFocus();
            Card(false);
            GetData();
            FillGridView();
            DisableEnable(true);
            this.txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
            txtPurpose.Focus();
        }
    }

    /// <summary>
    /// Only switches to the input card; the mode and the field values are left as they are.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            Card(true);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }

    protected void lnkUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton lnk = sender as LinkButton;
            // The link's CommandArgument carries the row's id. ViewRecord looks that id up in the
            // cache before the buttons switch to update mode.
            vsMasterID = GenericConversion.ConvertToGUID(lnk.CommandArgument);

            ViewRecord();
            htmlSave.Visible = false;
            htmlUpdate.Visible = true;
            trActive.Visible = true;
            // This is called after the visibility change, so the Enter key leads to the active
            // check box and then to htmlUpdate.
            SetCtrlFocus();
            DisableEnable(true);
            Card(true);
            txtPurpose.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.ToString());
        }
    }

    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                // Sets the new page and rebinds. The search filter still applies, because
                // FillGridView reads the search box again.
                grdMasterView.PageIndex = e.NewPageIndex;
                FillGridView();
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }

    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // The third cell is hidden in both header and data rows, so the header stays aligned
            // with the data.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }
    /// <summary>
    /// Fills the form from the cached row whose PurposeID matches vsMasterID. The Active column is
    /// compared in upper case, so "Yes" or "YES" checks the box and any other value clears it. With
    /// no match, the form is left as it was. vsMasterDataSet must already be loaded.
    /// </summary>
    private void ViewRecord()
    {
        DataRow[] dr = vsMasterDataSet.Tables[0].Select("[PurposeID]= '" + vsMasterID + "'");

        if (dr != null && dr.Length > 0)
        {
            txtPurpose.Text = dr[0]["Purpose"].ToString();
            if (dr[0]["Active"].ToString().ToUpper() == "YES")
            {
                chkIsActive.Checked = true;
            }
            else
            {
                chkIsActive.Checked = false;
            }
            txtPurpose.Focus();
            SetCtrlFocus();
        }
    }
    #endregion

    /// <summary>
    /// Sets both input controls together; every call in this class passes true.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtPurpose.Enabled = flag;
        chkIsActive.Enabled = flag;
    }

    #region TextChanged Events
    /// <summary>
    /// Exports the filtered or full purpose list with a leading 1-based SL# column. Errors are
    /// shown.
    /// </summary>
    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {

                // Clone copies only the columns, so a search that matches nothing exports the
                // headers with no rows.
                DataTable dt = vsMasterDataSet.Tables[0].Clone();
                if (!string.IsNullOrEmpty(this.txtSearch.Text))
                {
                    DataRow[] dataRows = vsMasterDataSet.Tables[0].Select("[Purpose] like '" + Helper.EscapeLikeValue(this.txtSearch.Text) + "%'");

                    if (dataRows != null && dataRows.Length > 0)
                    {
                        dt = dataRows.CopyToDataTable();
                    }
                }
                else
                {
                    dt = vsMasterDataSet.Tables[0].Copy();
                }

                // SL# is inserted as the first column and numbered in row order; for example,
                // three rows get 1, 2 and 3.
                dt.Columns.Add("SL#", typeof(System.Int32)).SetOrdinal(0);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["SL#"] = (i + 1);
                }

                ExportToExcel.ConvertDtToExcel(dt, "EMS_PurposeMaster", "");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }
    #endregion


    /// <summary>
    /// Re-filters the cached list with the current search text without reading the data again.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            FillGridView();
            this.txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }
}
