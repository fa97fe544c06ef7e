/*
 * Maintains the transport mode master list using the same cached-list pattern: the first request
 * reads all modes into view state and binds a grid, and search, paging and export filter that
 * copy. Each mode carries a code, a name, a transport type, a rate per km, an effective-from date,
 * and bill-required and active flags. Saving validates the inputs, draws a new code from
 * UniqueCounter inside a database transaction and then stores the row. Updating applies the same
 * rules and rewrites the row picked from the grid. Both end in btnCancel_Click, which resets the
 * form and reloads the list.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CeaseFireLibrary;


public partial class EMS_TransportModeMaster : System.Web.UI.Page
{
    /// <summary>
    /// View-state keys used by the two properties below; each key keeps one value across postbacks.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";


    /// <summary>
    /// Id of the record opened for editing, rebuilt from its stored string form. Guid.Empty means
    /// none is selected, and btnUpdate_Click refuses to run in that case.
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
    /// Result of the last GetData call, kept in view state for search, paging, ViewRecord and
    /// export. It is null until GetData succeeds.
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
            // This runs on every request, before the first-load block, so the Enter-key chain is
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
    /// True shows the input card and hides the list; false does the reverse.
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
            vsMasterDataSet = InformationManager.GetTransportModeMaster();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }

    /// <summary>
    /// Binds the grid from the cache. With search text, a row is kept when either its code or its
    /// name starts with that text; for example, "CA" keeps a row named "CAR" even if its code
    /// starts differently. With no text, all rows are bound. When the cache is null or empty,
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
                    // Escaping keeps the search text inside the quoted DataTable.Select literal and
                    // its brackets and wildcards literal. For example, O'Neil becomes O''Neil.
                    string search = Helper.EscapeLikeValue(this.txtSearch.Text);
                    DataRow[] dataRows = vsMasterDataSet.Tables[0]
                        .Select("[Transport Mode Code] like '" + search + "%'or [Transport Mode Name] like '" + search + "%'");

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
    /// Chains the Enter key from the name box to the transport type, the rate, the effective date
    /// and the bill-required box. From there it goes to htmlSave in save mode, or through the
    /// active box to htmlUpdate in edit mode. The code box is not part of the chain. The search box
    /// always leads to btnSearch.
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToddlist(txtTransportModeName, ddlTransportType);
        EnterKeyHelper.AddAttributesddlistToTxtBox(ddlTransportType, txtRatePerKm);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtRatePerKm, txtWithEffectiveFrom);
        EnterKeyHelper.AddAttributesTxtBoxToChkBox(txtWithEffectiveFrom, chkIsBillRequired);
        if (htmlSave.Visible)
        {
            EnterKeyHelper.AddAttributesChkBoxToHtmlButton(chkIsBillRequired, htmlSave);
        }
        else
        {
            EnterKeyHelper.AddAttributesChkBoxToChkBox(chkIsBillRequired, chkIsActive);
            EnterKeyHelper.AddAttributesChkBoxToHtmlButton(chkIsActive, htmlUpdate);
        }
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }

    /// <summary>
    /// Returns the form to save mode and blanks the text inputs; the transport type goes back to
    /// the first list item. The two check boxes keep their current state.
    /// </summary>
    private void ClearControl()
    {
        htmlUpdate.Visible = false;
        trActive.Visible = false;
        htmlSave.Visible = true;
        vsMasterID = Guid.Empty;

        txtTransportModeCode.Text = string.Empty;
        txtTransportModeName.Text = string.Empty;
        ddlTransportType.SelectedIndex = 0;
        txtRatePerKm.Text = string.Empty;
        txtWithEffectiveFrom.Text = string.Empty;

        txtTransportModeCode.Focus();
    }
    #endregion

    #region Button Events
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The code is not checked here because save generates it.
            if (string.IsNullOrEmpty(txtTransportModeName.Text))
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Enter Transport Mode Name !");
                txtTransportModeName.Focus();
                return;
            }

            // The converted date must not equal the MinValue or MaxValue date.
            DateTime withEffectiveFrom = GenericConversion.ConvertToDateTime(txtWithEffectiveFrom.Text);
            if (withEffectiveFrom.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Check With Effective From !");
                txtWithEffectiveFrom.Focus();
                return;
            }

            if (withEffectiveFrom.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Check With Effective From !");
                txtWithEffectiveFrom.Focus();
                return;
            }

            // Only the date parts are compared, so today passes and yesterday is rejected.
            if (withEffectiveFrom.Date < DateTime.Now.Date)
            {
                MessageBox.Show(Message.MessageType.exclamation, "With Effective From can not be less than current date !");
                txtWithEffectiveFrom.Focus();
                return;
            }

            // A negative rate is rejected only when the type is PRIVATE, in any letter case
            // because the selection is upper-cased. Other types accept whatever value the
            // conversion returns.
            decimal ratePerKm = GenericConversion.ConvertToDecimal(txtRatePerKm.Text);
            if (ddlTransportType.SelectedValue.ToUpper() == "PRIVATE" && ratePerKm < 0)
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please check rate !");
                txtRatePerKm.Focus();
                return;
            }

            // The row is built before the transaction is opened; the transaction is used only to
            // draw the next code.
            DataRow row = TransactionManager.CreateDataRow("EMS_TransportModeMaster");
            System.Data.Common.DbTransaction transaction = TransactionManager.CreateTransaction();

            try
            {
                // An empty code triggers a rollback and a throw. The catch below repeats the
                // rollback only while the transaction still reports a connection, then shows the
                // message.
                string TransportModeCode = UniqueCounter.GetUniqeCounter(CounterName.EMS_TransportModeMaster, transaction);
                if (string.IsNullOrEmpty(TransportModeCode))
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        transaction.Rollback();
                    }
                    throw new Exception("There is issue in generating Transport Mode Code !");
                }

                // A new row is always active, and its name and type are stored in upper case.
                row["TransportModeID"] = Guid.NewGuid();
                row["TransportModeCode"] = TransportModeCode;
                row["TransportModeName"] = txtTransportModeName.Text.ToUpper();
                row["TransportType"] = ddlTransportType.SelectedValue.ToUpper();
                row["RatePerKm"] = ratePerKm;
                row["WithEffectiveFrom"] = withEffectiveFrom;
                row["IsBillRequired"] = chkIsBillRequired.Checked;
                row["IsActive"] = true;

                // The counter transaction is committed before Save runs, and Save is not given the
                // transaction, so drawing the code and writing the row are two separate steps.
                transaction.Commit();
                TransactionManager.Save(row, "EMS_TransportModeMaster");
                MessageBox.Show(Message.MessageType.information, "Record added successfully !");
                btnCancel_Click(sender, e);

            }
            catch (Exception ex)
            {

                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                // The grid refresh has its own empty catch, so a failure there cannot replace the
                // message from the original error.
                try
                {
                    FillGridView();
                }
                catch (Exception)
                {
                }
                MessageBox.Show(Message.MessageType.exclamation, ex.Message);
                txtTransportModeName.Focus();
            }
        }
        catch (Exception ex)
        {
            // Reached for errors raised before the inner try, for example by CreateDataRow or
            // CreateTransaction.
            txtTransportModeCode.Focus();
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // An update needs a row picked from the grid; Guid.Empty means none has been picked.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please select the record !");
                txtTransportModeCode.Focus();
                return;
            }

            // ViewRecord fills the code box, and it must not be empty here, although the code
            // itself is not written back below.
            if (string.IsNullOrEmpty(txtTransportModeCode.Text))
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Enter Transport Mode Code !");
                txtTransportModeCode.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtTransportModeName.Text))
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Enter Transport Mode Name !");
                txtTransportModeName.Focus();
                return;
            }

            // The same date rules apply as on save. A record whose effective date is already past
            // can only be saved again after its date is moved to today or later.
            DateTime withEffectiveFrom = GenericConversion.ConvertToDateTime(txtWithEffectiveFrom.Text);
            if (withEffectiveFrom.Date == DateTime.MinValue.Date)
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Check With Effective From !");
                txtWithEffectiveFrom.Focus();
                return;
            }

            
            if (withEffectiveFrom.Date == DateTime.MaxValue.Date)
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please Check With Effective From !");
                txtWithEffectiveFrom.Focus();
                return;
            }

            if (withEffectiveFrom.Date < DateTime.Now.Date)
            {
                MessageBox.Show(Message.MessageType.exclamation, "With Effective From can not be less than current date !");
                txtWithEffectiveFrom.Focus();
                return;
            }

            // Same rate rule as on save: a negative rate is refused only for the PRIVATE type.
            decimal ratePerKm = GenericConversion.ConvertToDecimal(txtRatePerKm.Text);
            if (ddlTransportType.SelectedValue.ToUpper() == "PRIVATE" && ratePerKm < 0)
            {
                MessageBox.Show(Message.MessageType.exclamation, "Please check rate !");
                txtRatePerKm.Focus();
                return;
            }

            // Reads the stored row by id and overwrites every editable field. TransportModeCode is
            // not assigned, so the stored code stays as it was.
            DataRow row = InformationManager.GetDataRow("EMS_TransportModeMaster", "TransportModeID", vsMasterID.ToString());
            row["TransportModeID"] = vsMasterID;
            row["TransportModeName"] = txtTransportModeName.Text.ToUpper();
            row["TransportType"] = ddlTransportType.SelectedValue.ToUpper();
            row["RatePerKm"] = ratePerKm;
            row["WithEffectiveFrom"] = withEffectiveFrom;
            row["IsBillRequired"] = chkIsBillRequired.Checked;
            row["IsActive"] = chkIsActive.Checked;

            TransactionManager.Update(row, "EMS_TransportModeMaster");

            MessageBox.Show(Message.MessageType.information, "Record updated successfully !");
            btnCancel_Click(sender, e);

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.exclamation, ex.Message);
            txtTransportModeCode.Focus();
        }
    }

    /// <summary>
    /// Order matters here. ClearControl makes htmlSave visible before SetCtrlFocus runs, so the
    /// Enter chain ends at the save button; the data is then reloaded and rebound.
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
            txtTransportModeCode.Focus();
        }
    }

    /// <summary>
    /// Shows the input card with the code box read-only and the other inputs editable, with focus
    /// on the name box.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            Card(true);
            DisableEnable(true);
            txtTransportModeName.Focus();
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
            // This is called after the visibility change, so the Enter chain runs through the
            // active box to htmlUpdate.
            SetCtrlFocus();
            DisableEnable(true);
            Card(true);
            txtTransportModeName.Focus();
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
    /// Copies the cached row whose TransportModeID equals vsMasterID into the form, using the
    /// cache's display column names. The rate and date are shown as their string text, which
    /// btnUpdate_Click converts back. With no match, the form is left as it was. vsMasterDataSet
    /// must already be loaded.
    /// </summary>
    private void ViewRecord()
    {
        DataRow[] dr = vsMasterDataSet.Tables[0].Select("[TransportModeID]= '" + vsMasterID + "'");

        if (dr != null && dr.Length > 0)
        {
            txtTransportModeCode.Text = dr[0]["Transport Mode Code"].ToString();
            txtTransportModeName.Text = dr[0]["Transport Mode Name"].ToString();
            // Setting SelectedValue requires the stored type to be one of the list's item values.
            ddlTransportType.SelectedValue = dr[0]["Transport Type"].ToString();
            txtRatePerKm.Text = dr[0]["Rate Per Km"].ToString();
            txtWithEffectiveFrom.Text = dr[0]["With Effective From"].ToString();
            // Bill Required and Active become checked only for "YES" in any letter case; any other
            // value clears the box.
            if (dr[0]["Bill Required"].ToString().ToUpper() == "YES")
            {
                chkIsBillRequired.Checked = true;
            }
            else
            {
                chkIsBillRequired.Checked = false;
            }

            if (dr[0]["Active"].ToString().ToUpper() == "YES")
            {
                chkIsActive.Checked = true;
            }
            else
            {
                chkIsActive.Checked = false;
            }
            txtTransportModeName.Focus();
            SetCtrlFocus();
        }
    }
    #endregion


    /// <summary>
    /// With true, the code box is disabled while the name, rate, date and both check boxes are
    /// enabled; false reverses this. The transport type list is not touched.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtTransportModeCode.Enabled = !flag;
        txtTransportModeName.Enabled = flag;
        txtRatePerKm.Enabled = flag;
        txtWithEffectiveFrom.Enabled = flag;
        chkIsBillRequired.Enabled = flag;
        chkIsActive.Enabled = flag;
    }

    #region TextChanged Events
    /// <summary>
    /// Exports the rows currently matched by the search, or all rows, with a leading 1-based serial
    /// column. Any error is shown.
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
                    // Uses the same prefix match on code or name as FillGridView, so the file
                    // holds the rows the grid shows.
                    string search = Helper.EscapeLikeValue(this.txtSearch.Text);
                    DataRow[] dataRows = vsMasterDataSet.Tables[0].Select("[Transport Mode Code] like '" + search + "%' or [Transport Mode Name] like '" + search + "%'");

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

                ExportToExcel.ConvertDtToExcel(dt, "EMS_TransportModeMaster", "");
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
