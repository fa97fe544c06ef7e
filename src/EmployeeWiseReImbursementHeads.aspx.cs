/*
 * Lists the reimbursement heads available for the session employee and office, with prefix search
 * and Excel export. The data is fetched once on first load into ViewState. Searching, paging and
 * export all filter that cached copy instead of querying again. Search matches the start of Head
 * Code or Head Name. The export applies the same filter, adds a serial number column and hands the
 * table to the Excel exporter.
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
public partial class EMS_EmployeeWiseReImbursementHeads : System.Web.UI.Page
{
    #region Private variables

    /// <summary>
    /// ViewState keys; vsMasterDataSet holds the cached heads for the life of the page.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    private const string kDataSet = "vsDataSet";
    #endregion Private variables

    #region Properties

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
    /// Cached heads loaded by GetData; every grid fill and export reads from here.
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

            // This runs on postbacks too, so the search box stays linked to the search button on
            // every render.
            SetCtrlFocus();
            MessageBox.Visible = false;

            if (!Page.IsPostBack)
            {
                string strMenuName; string strNewMenuName;
                strMenuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                strNewMenuName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                if (!string.IsNullOrEmpty(strMenuName))
                {
                    lblheader2.Text = strNewMenuName;
                }
                // Card(false) makes the list visible, because the flag is the inverse of the
                // list's visibility.
                Card(false);
                // Heads are fetched only on the first request. Later postbacks reuse the ViewState
                // copy, so new heads appear only after a fresh page load.
                GetData();
                FillGridView();
                txtSearch.Focus();
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    private void Card(bool flag)
    {
        cardList.Visible = !flag;
    }
    private void GetData()
    {
        try
        {
            vsMasterDataSet = InformationManager.GetEmployeeWiseReImbursementHead(SessionManager.EmployeeID, SessionManager.OfficeID, SessionManager.IsHeadOffice);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    private void FillGridView()
    {
        try
        {
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                // An empty search box binds every cached row; otherwise only the matching rows are
                // bound.
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    DataTable dtHeads = vsMasterDataSet.Tables[0];

                    // The search text is escaped for a DataTable LIKE expression and used as a
                    // prefix, so "TR" matches "TRAVEL" but not "ATR".
                    string strSearch = CeaseFireLibrary.Helper.EscapeLikeValue(txtSearch.Text);
                    DataRow[] drSelected = dtHeads.Select("[Head Code] like '" + strSearch + "%'" + "or [Head Name] like '" + strSearch + "%'");
                    if (drSelected != null && drSelected.Length > 0)
                    {
                        // CopyToDataTable is called only when rows exist, because it throws on an
                        // empty sequence.
                        grdMasterView.DataSource = drSelected.CopyToDataTable();
                        grdMasterView.DataBind();
                        // The export link is shown only when at least one row is bound.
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
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }
    private void ClearControl()
    {
        vsDataSet = null;
        txtSearch.Focus();
    }
    #endregion User defined Functions

    #region Control Events

    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // Paging rebinds from the cached data with the current search text applied.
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
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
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
    protected void lnkExport_Click(object sender, EventArgs e)
    {

        #region try
        try
        {
            if (vsMasterDataSet != null)
            {
                // The table starts as a schema-only clone, so a search with no matches exports the
                // column headers with no rows.
                DataTable dt = vsMasterDataSet.Tables[0].Clone();
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    string strSearch = CeaseFireLibrary.Helper.EscapeLikeValue(txtSearch.Text);
                    DataRow[] drSelected = vsMasterDataSet.Tables[0].Select("[Head Code] like '" + strSearch + "%'" + "or [Head Name] like '" + strSearch + "%'");
                    if (drSelected != null && drSelected.Length > 0)
                    {
                        dt = drSelected.CopyToDataTable();
                    }
                }
                else
                {
                    dt = vsMasterDataSet.Tables[0].Copy();
                }

                // A serial column is inserted first and numbered from 1 in row order; for example,
                // three rows get 1, 2 and 3.
                dt.Columns.Add("SL#", typeof(int)).SetOrdinal(0);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["SL#"] = i + 1;
                }
                // The finished table, serial column included, goes to the library exporter under
                // the EMS_ReImbursementMaster name.
                CeaseFireLibrary.ExportToExcel.ConvertDtToExcel(dt,"EMS_ReImbursementMaster" , "");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
        #endregion try
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // Search filters the cached heads again; it does not fetch them from the database.
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion Control Events
}
