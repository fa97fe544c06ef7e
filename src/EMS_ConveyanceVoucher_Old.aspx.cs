/*
 * Code-behind for the conveyance voucher form. On first load it sends a user with no company in
 * session to the login page, sets the header from a menu lookup, shows the input card and loads
 * the transport-mode master data into view state. Save and cancel both reset the stored ID and
 * employee name; save also reloads the master data. Errors are shown in the page's message box
 * instead of being thrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using CeaseFireLibrary;

public partial class EMS_ConveyanceVoucher_Old : System.Web.UI.Page
{
    #region Constants
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    #endregion
    #region Variables
    /// <summary>
    /// Parses the stored string back into a Guid, returning Guid.Empty when nothing is stored;
    /// ClearControl writes Guid.Empty to mean no record.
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
    /// Null until GetData stores a set; the DataSet has to be serializable to live in view state.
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
                return ViewState[kMasterDataSet] as DataSet;
            else
                return null;
        }
    }
    #endregion
    #region Page events
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (String.IsNullOrEmpty(SessionManager.CompanyName))
                Response.Redirect("~/LogIn.aspx");
            // Runs on every request so the Enter-key wiring is reapplied, and the message box is
            // hidden so an earlier error is not shown again.
            SetCtrlFocus();
            MessageBox.Visible = false;
            // Header, card and master data are set only on first load; postbacks get the data back
            // from view state.
            if (!(Page.IsPostBack))
            {
                string menu = Helper.GetMenuName("EXPENSE MANAGEMENT");
                if (!string.IsNullOrEmpty(menu))
                    lblheader.Text = menu;
                Card(false);
                GetData();
                htmlSave.Visible = true;
            }
        }
        catch (Exception exc)
        {
            MessageBox.Show(Message.MessageType.Error, exc.Message);
        }
    }

    /// <summary>
    /// Card(false), as used on first load, shows the input card; Card(true) hides it.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            cardInput.Visible = !flag;
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.ToString());
        }
    }

    private void GetData()
    {
        try
        {
            vsMasterDataSet = InformationManager.GetTransportModeMaster();
        }
        catch (Exception exc)
        {
            MessageBox.Show(Message.MessageType.Error, exc.Message);
        }
    }

    private void SetCtrlFocus()
    {
        // Enter in the employee name box is tied to the save button only while that button is
        // visible.
        if (htmlSave.Visible)
        {
            EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtEmployeeName, htmlSave);
        }
    }

    /// <summary>
    /// Only the stored ID and employee name are reset; the other fields keep their values.
    /// </summary>
    private void ClearControl()
    {
        htmlSave.Visible = true;
        vsMasterID = Guid.Empty;
        txtEmployeeName.Text = string.Empty;
        txtEmployeeName.Focus();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl(); SetCtrlFocus(); GetData();
        }
        catch (Exception ex)
        {
            // Retries the master-data load and swallows any second error, so the original message
            // is the one shown.
            try { GetData(); } catch (Exception) { }
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl(); SetCtrlFocus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtEmployeeName.Focus();
        }
    }
    #endregion
}
