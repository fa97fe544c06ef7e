/*
 * Lists, adds and edits finance-employee records, each tying an employee to an email address, a
 * mobile number and an active flag. On first load it fetches the records for the signed-in user's
 * office into a DataSet kept in ViewState, and every later grid refresh, search, page change and
 * Excel export filters that cached copy instead of querying again. Save and update turn the typed
 * employee name into an ID, write one row through the transaction layer, then reload the cache and
 * rebind the grid. The key of the record being edited also lives in ViewState: the edit link sets
 * it and ClearControl empties it, so an update only goes through after an edit has been opened.
 * The handlers that switch views show one of the input card and the list card and hide the other.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CeaseFireLibrary;

public class EMS_FinanceEmployee : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    #region Local Constant

    /// <summary>
    /// ViewState keys under which the cached record set and the selected record's key survive
    /// postbacks.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    #endregion

    #region Page Controls
    protected Message MessageBox;
    protected System.Web.UI.UpdateProgress UpdateProgress3;
    protected System.Web.UI.WebControls.Label lblheader;
    protected System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfv_txtEmployeeName;
    protected AjaxControlToolkit.ValidatorCalloutExtender vce_txtEmployeeName;
    protected AjaxControlToolkit.AutoCompleteExtender ace_Employee;
    protected System.Web.UI.WebControls.TextBox txtEmailID;
    protected System.Web.UI.WebControls.RegularExpressionValidator rev_txtEmailID;
    protected AjaxControlToolkit.ValidatorCalloutExtender vce_txtEmailID;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfv_txtEmailID1;
    protected AjaxControlToolkit.ValidatorCalloutExtender vce_txtEmailID1;
    protected System.Web.UI.WebControls.TextBox txtMobile;
    protected AjaxControlToolkit.FilteredTextBoxExtender fte_txtMobile;
    protected System.Web.UI.WebControls.CheckBox chkIsActive;
    protected System.Web.UI.HtmlControls.HtmlGenericControl trActive;
    protected System.Web.UI.HtmlControls.HtmlInputButton htmlSave;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.HtmlControls.HtmlInputButton htmlUpdate;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.HtmlControls.HtmlGenericControl cardInput;
    protected System.Web.UI.WebControls.Label lblheader2;
    protected System.Web.UI.WebControls.TextBox txtSearch;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.HtmlControls.HtmlButton btnAdd;
    protected System.Web.UI.HtmlControls.HtmlButton lnkExport;
    protected System.Web.UI.WebControls.GridView grdMasterView;
    protected System.Web.UI.WebControls.Panel divDetail;
    protected System.Web.UI.HtmlControls.HtmlGenericControl cardList;
    protected System.Web.UI.UpdatePanel uppnlForAll;
    #endregion

    #region Profile Property And Application Instance
    //Object for Profile-properties
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    //Object for Instance member variable
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion

    #region Class Declaration
    /// <summary>
    /// Key of the record opened for editing, round-tripped through ViewState as a string and parsed
    /// back; Guid.Empty means no record is selected, which btnUpdate_Click checks before doing
    /// anything.
    /// </summary>
    private Guid vsMasterID
    {
        set { ViewState[kMasterID] = value; }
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
    /// Cached result of GetData, serialized into the page's ViewState so postbacks can filter, page
    /// and export it without another query; it is null if nothing has been stored yet.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        set { ViewState[kMasterDataSet] = value; }
        get
        {
            if (ViewState[kMasterDataSet] != null)
            {
                return ViewState[kMasterDataSet] as DataSet;
            }
            return null;
        }
    }
    #endregion

    #region PageLoad Event

    //Event for Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // With no company name in session the user is sent to the login page.
            if (string.IsNullOrEmpty(CeaseFireLibrary.SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            // Runs on every request, postbacks included, so the Enter-key chain follows whichever
            // of the save and update buttons is visible at that point.
            SetCtrlFocus();
            // Hides any earlier message so only the current request's result is shown.
            MessageBox.Visible = false;
            if (!Page.IsPostBack)
            {
                // The plain menu title goes to lblheader and the title with its parent to
                // lblheader2; both labels keep their markup text when no menu name is found.
                String MenuName = CeaseFireLibrary.Helper.GetMenuName("EXPENSE MANAGEMENT");
                String fullMenuName = CeaseFireLibrary.Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                if (!string.IsNullOrEmpty(MenuName))
                {
                    lblheader.Text = MenuName;
                    lblheader2.Text = fullMenuName;
                }

                cardInput.Visible = false;
                cardList.Visible = true;

                // The cache is filled only on first load; later postbacks reuse it from ViewState
                // until a save or update reloads it.
                GetData();
                FillGridView();

                htmlSave.Visible = true;
                htmlUpdate.Visible = false;
                trActive.Visible = false;
                txtEmployeeName.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Read the record from database
    /// </summary>
    private void GetData()
    {
        try
        {
            // Results are scoped by the signed-in employee, office and head-office flag, and they
            // replace the cache wholesale; if the call throws, the error is shown and the previous
            // cache is kept.
            vsMasterDataSet = InformationManager.GetEMSFinanceEmployee(CeaseFireLibrary.SessionManager.EmployeeID, SessionManager.OfficeID, SessionManager.IsHeadOffice);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// show informatiom on gridview
    /// </summary>
    private void FillGridView()
    {
        try
        {
            // A missing or empty table binds null and hides export; otherwise, with search text,
            // only rows whose Employee Name starts with it are bound, so "Ra" matches "Ravi" but
            // not "Karan".
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                 if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // The search text goes through Helper.EscapeLikeValue before being placed
                    // inside the quotes, and the trailing % makes this a prefix match.
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Employee Name] like '" + Helper.EscapeLikeValue(txtSearch.Text) + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        // CopyToDataTable throws on an empty array, which is why the length is
                        // checked before calling it.
                        grdMasterView.DataSource = dr.CopyToDataTable();
                        grdMasterView.DataBind();
                        lnkExport.Visible = true;
                    }
                    else
                    {
                        grdMasterView.DataSource = null;
                        grdMasterView.DataBind();
                        lnkExport.Visible = false;
                    }
                  
                }
                else
                {
                    // Binding the DataSet itself makes the GridView show its first table.
                    grdMasterView.DataSource = vsMasterDataSet;
                    grdMasterView.DataBind();
                    lnkExport.Visible = true;
                }
            }
            else
            {
                grdMasterView.DataSource = null;
                grdMasterView.DataBind();
                lnkExport.Visible = false;
            }                
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    //Focus Controls
    private void SetCtrlFocus()
    {
        // Enter moves from name to email to mobile, then from mobile to the save button when
        // adding, or through the active checkbox to the update button when editing; in the search
        // box it triggers search.
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtEmployeeName, txtEmailID);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtEmailID, txtMobile);
        if (htmlSave.Visible)
        {
            CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtMobile, htmlSave);
        }
        else
        {
            CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToChkBox(txtMobile, chkIsActive);
            CeaseFireLibrary.EnterKeyHelper.AddAttributesChkBoxToHtmlButton(chkIsActive, htmlUpdate);
        }
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }

    //Clear the Control
    private void ClearControl()
    {
        // Puts the form back into add mode; resetting the selected key means a later update is
        // refused until an edit link sets it again.
        htmlUpdate.Visible = false;
        trActive.Visible = false;
        htmlSave.Visible = true;
        vsMasterID = Guid.Empty;
        txtEmployeeName.Text = string.Empty;
        txtEmailID.Text = string.Empty;
        txtMobile.Text = string.Empty;
        txtEmployeeName.Focus();
    }
    #endregion

    #region Control Event
    //Save Button Click Event
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {

            // The typed name is reduced to a code by Helper.GetCode and looked up; Guid.Empty from
            // the lookup means no matching employee, and nothing is saved.
            Guid EmployeeID = CeaseFireLibrary.PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));

            if (EmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Employee Name !");
                txtEmployeeName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtEmailID.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Enter Email ID !");
                txtEmailID.Focus();
                return;
            }

            // A new row gets a fresh key and is always saved as active; the active checkbox only
            // takes effect on update.
            DataRow dtrow = TransactionManager.CreateDataRow("EMS_FinanceEmployee");

            dtrow["FinanceEmployeeID"] = Guid.NewGuid();
            dtrow["EmployeeID"] = EmployeeID;
            dtrow["EmailID"] = txtEmailID.Text;
            dtrow["Mobile"] = txtMobile.Text;
            dtrow["IsActive"] = true;

            TransactionManager.Save(dtrow, "EMS_FinanceEmployee");

            MessageBox.Show(Message.MessageType.Information, "Record added successfully !");
            ClearControl();
            SetCtrlFocus();
            // The cache is reloaded after the save so the new row appears in the grid.
            GetData();
            FillGridView();
           
        }
        catch (Exception ex)
        {
            // On failure the grid is still refreshed, and any error from that refresh is swallowed
            // so the message shown is the original exception's.
            try
            {
                GetData();
                FillGridView();
            }
            catch (Exception) { }
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    //Update Button Click Event
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // vsMasterID is set only by the edit link, so an empty key here means no record was
            // opened.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                txtEmployeeName.Focus();
                return;
            }

            Guid EmployeeID = CeaseFireLibrary.PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));

            if (EmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Employee Name !");
                txtEmployeeName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtEmailID.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Enter Email ID !");
                txtEmailID.Focus();
                return;
            }

            // The stored row is fetched by its key, overwritten with the form values including the
            // active checkbox, and written back.
            DataRow dtrow = InformationManager.GetDataRow("EMS_FinanceEmployee", "FinanceEmployeeID",vsMasterID.ToString ());

            dtrow["FinanceEmployeeID"] = vsMasterID ;
            dtrow["EmployeeID"] = EmployeeID;
            dtrow["EmailID"] = txtEmailID.Text;
            dtrow["Mobile"] = txtMobile.Text;
            dtrow["IsActive"] = chkIsActive.Checked;

            TransactionManager.Update(dtrow, "EMS_FinanceEmployee");

            MessageBox.Show(Message.MessageType.Information, "Record updated successfully !");
            ClearControl();
            SetCtrlFocus();
            // After an update the form closes and the list is shown again, whereas a save leaves
            // the input card open for the next entry.
            cardInput.Visible = false;
            cardList.Visible = true;
            GetData();
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    //Call Event for Cancel button
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            cardInput.Visible = false;
            cardList.Visible = true;            
            SetCtrlFocus();
            // Re-enables the fields that btnAdd_Click disables.
            DisableEnable(true);
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    //Add Button Click Event
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            cardInput.Visible = true;
            cardList.Visible = false;
            // In add mode email and mobile are disabled; txtEmployeeName_TextChanged fills them
            // from the chosen employee's office contacts.
            txtEmailID.Enabled = false;
            txtMobile.Enabled = false;
            txtEmployeeName.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.ToString ());
        }
    }

    //Call Event for Edit link button
    protected void lnkUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // The grid's edit link carries the record key in CommandArgument; it must be stored
            // before ViewRecord, which looks up the cached row by that key.
            LinkButton editlink = sender as LinkButton;
            vsMasterID = CeaseFireLibrary.GenericConversion.ConvertToGUID(editlink.CommandArgument);
            ViewRecord();
            htmlSave.Visible = false;
            htmlUpdate.Visible = true;
            trActive.Visible = true;
            SetCtrlFocus();
            DisableEnable(true);
            cardInput.Visible = true;
            cardList.Visible = false;
            txtEmployeeName.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.ToString());
        }
    }

    //Delete the record
    protected void grdMasterView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
    }

    //For Paging
    protected void grdMasterView_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        try
        {
            // The new page index is set before rebinding, and FillGridView reapplies the current
            // search text, so paging stays within the filtered rows.
            if (vsMasterDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                FillGridView();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    //Call Event for RowCreand Event
    protected void grdMasterView_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                // The third column is hidden in both header and data rows so headings stay aligned
                // with their cells.
                e.Row.Cells[2].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion

    #region Class Helper Functions

    /// <summary>
    /// Call this function for view the record
    /// </summary>
    private void ViewRecord()
    {
        // Reads from the cached table, not the database, by its display column names; if no row
        // matches, the form is left as it was.
        DataRow[] dr = vsMasterDataSet.Tables[0].Select("[FinanceEmployeeID]= '" + vsMasterID + "'");
        if (dr != null && dr.Length > 0)
        {
            txtEmployeeName.Text = dr[0]["Employee Name"].ToString();
            txtEmailID.Text = dr[0]["Email ID"].ToString();
            txtMobile.Text = dr[0]["Mobile"].ToString();
            // Active is held as text: "Yes" in any letter case checks the box, and any other value
            // clears it.
            if (dr[0]["Active"].ToString().ToUpper() == "YES")
            {
                chkIsActive.Checked = true;
            }
            else
            {
                chkIsActive.Checked = false;
            }
            txtEmployeeName.Focus();
            SetCtrlFocus();       
        }
    }
    /// <summary>
    /// True enables all four inputs and false disables them; btnCancel_Click and lnkUpdate_Click
    /// both pass true.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtEmployeeName.Enabled = flag;
        txtEmailID.Enabled = flag;
        txtMobile.Enabled = flag;
        chkIsActive.Enabled = flag;     
    }
    #endregion

    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                // Starts from an empty clone of the table's columns, so a search with no matches
                // still exports the headers with no rows.
                DataTable dt = vsMasterDataSet.Tables[0].Clone();
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Employee Name] like '" + Helper.EscapeLikeValue(txtSearch.Text) + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        dt = dr.CopyToDataTable();
                    }
                }
                else
                {
                    // Clone, Copy and CopyToDataTable each produce a new table, so adding the
                    // serial column below never alters the cached table.
                    dt = vsMasterDataSet.Tables[0].Copy();
                }
                // A serial column is inserted first and numbered from 1 in row order, so three
                // matching rows get 1, 2 and 3.
                dt.Columns.Add("SL#", typeof(System.Int32)).SetOrdinal(0);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows [i]["SL#"] = i + 1;
                }
                ExportToExcel.ConvertDtToExcel(dt, "EMS_FinanceEmployee", "");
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
            // No query runs here; the search only filters the cached set through FillGridView.
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void txtEmployeeName_TextChanged(object sender, EventArgs e)
    {
        try
        {
            // Looks up the office email and mobile by the same code Helper.GetCode extracts on
            // save; when several rows come back, the first one is used.
            DataSet dsEmailMobileNO = InformationManager.GetEmployeeWiseOfficeEmailAndMobileNo(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));
            if (dsEmailMobileNO != null && dsEmailMobileNO.Tables.Count > 0 && dsEmailMobileNO.Tables[0].Rows.Count > 0)
            {
                txtEmailID.Text = dsEmailMobileNO.Tables[0].Rows[0]["Email ID"].ToString();
                txtMobile.Text = dsEmailMobileNO.Tables[0].Rows[0]["Mobile"].ToString();
                // Once the contacts are filled, focus moves to the save button.
                htmlSave.Focus();
               
            }   
        
        else
            {
                // With no contacts found, the previous employee's contacts are cleared.
                txtEmailID.Text = string.Empty;
                txtMobile.Text = string.Empty;
                MessageBox.Show(Message.MessageType.Error, "EMail and Mobile No. Not Found");
                txtEmployeeName.Focus();
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
}
