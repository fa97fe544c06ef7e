/*
 * Runs a page where the logged-in employee lists, searches, exports and files reimbursement claims
 * against expense heads, with an attached bill image. Claim rows are loaded once through
 * InformationManager into a DataSet kept in view state, and the search, paging and export handlers
 * filter that cached copy instead of querying again. The page toggles between a list card and an
 * input card: btnAdd_Click fills the month and year lists and the balance figures, and
 * btnSave_Click validates the entry step by step, stores the uploaded image and saves the claim.
 * After a save or cancel, btnCancel_Click resets the form, reloads the data and returns to the
 * list.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Text.RegularExpressions;

public partial class EMS_ReImbursementClaim : System.Web.UI.Page
{
    /// <summary>
    /// View state keys for the three page properties below; each property reads and writes under
    /// its own key, so the keys must stay distinct.
    /// </summary>
    const string kMasterID = "vsMasterID";
    const string kMasterDataSet = "vsMasterDataSet";
    const string kDataSet = "vsDataSet";

    /// <summary>
    /// Holds the selected head ID between postbacks. The getter rebuilds the Guid from its stored
    /// string form and returns Guid.Empty when nothing has been stored.
    /// </summary>
    private Guid vsMasterID
    {
        get
        {
            if (ViewState[kMasterID] != null)
            {
                return (new Guid(ViewState[kMasterID].ToString()));
            }
            else
            {
                return Guid.Empty;
            }
        }
        set
        {
            ViewState[kMasterID] = value;
        }
    }

    /// <summary>
    /// Cached claim list used by the grid, search and export; it is serialized into view state, so
    /// it travels to the browser and back on every postback.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
                return ViewState[kMasterDataSet] as DataSet;
            else
                return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }

    /// <summary>
    /// Per-entry DataSet in view state; ClearControl resets it to null when the form is cleared.
    /// </summary>
    private DataSet vsDataSet
    {
        get
        {
            if (ViewState[kDataSet] != null)
                return ViewState[kDataSet] as DataSet;
            else
                return null;
        }
        set
        {
            ViewState[kDataSet] = value;
        }
    }

    /// <summary>
    /// Postback event handlers run after this method, so hiding MessageBox here clears the previous
    /// request's message while still allowing a handler to show a new one.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A session without a company name is treated as not logged in and is sent to the
            // login page before any data is touched.
            if (string.IsNullOrEmpty(CeaseFireLibrary.SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }

            SetCtrlFocus();
            MessageBox.Visible = false;
            // The header labels are set and the claim list is loaded only on the first request;
            // later postbacks reuse the cached DataSet in view state.
            if (!Page.IsPostBack)
            {
                string menuName = CeaseFireLibrary.Helper.GetMenuName("EXPENSE MANAGEMENT");
                string menuParentName = CeaseFireLibrary.Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");

                if (!string.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = menuParentName;
                }

                Card(false);
                GetData();
                FillGridView();
                txtSearch.Focus();
            }
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
        }
    }

    /// <summary>
    /// Fills the year list. From January to March it offers the previous and the current year, and
    /// otherwise only the current year; for example, a request in February of 2025 lists 2024 and
    /// 2025.
    /// </summary>
    void BindYear()
    {
        List<int> yearlist = new List<int>();

        int Y;

        int currYear = System.DateTime.Now.Year;

        if (System.DateTime.Now.Month >= 1 && System.DateTime.Now.Month <= 3)
        {
            for (Y = (currYear - 1); Y <= currYear; Y++)
            {
                yearlist.Add(Y);
            }
        }
        else
        {
            yearlist.Add(System.DateTime.Now.Year);
        }

        ddlYear.DataSource = yearlist;
        ddlYear.DataBind();
        // FindByText always succeeds here because the current year is added in both branches.
        ddlYear.SelectedIndex = ddlYear.Items.IndexOf(ddlYear.Items.FindByText(currYear.ToString()));


    }

    /// <summary>
    /// Fills the month list up to and including the current month. From April on it starts at
    /// April, and from January to March it starts at January; for example, in June it lists April
    /// through June, and in February it lists January and February.
    /// </summary>
    void BindMonth()
    {
        ddlMonth.Items.Clear();
        if (System.DateTime.Now.Month >= 4 && System.DateTime.Now.Month <= 12)
        {
            for (Int32 i = 4; i <= System.DateTime.Now.Month; i++)
            {
                // The year 1900 is used only so the month number can be formatted as its full
                // name; the value of each item is the month number as text.
                DateTime date = new DateTime(1900, i, 1);
                ddlMonth.Items.Add(new ListItem(date.ToString("MMMM"), i.ToString()));
            }
        }
        else
        {
            for (Int32 i = 1; i <= System.DateTime.Now.Month; i++)
            {
                DateTime date = new DateTime(1900, i, 1);
                ddlMonth.Items.Add(new ListItem(date.ToString("MMMM"), i.ToString()));
            }
        }
        // The current month is always the last item added, so this selection always finds a match.
        ddlMonth.SelectedValue = DateTime.Today.Month.ToString();

    }

    /// <summary>
    /// Loads claims for the session's employee, office and head-office flag into vsMasterDataSet.
    /// If the call throws, the message is shown and the cached set keeps its previous value.
    /// </summary>
    private void GetData()
    {
        try
        {
            vsMasterDataSet = CeaseFireLibrary.InformationManager.GetReImbursementClaim(CeaseFireLibrary.SessionManager.EmployeeID, CeaseFireLibrary.SessionManager.OfficeID, CeaseFireLibrary.SessionManager.IsHeadOffice);
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
        }
    }
    /// <summary>
    /// Passing true shows the input card and hides the list, and passing false does the opposite,
    /// so exactly one of the two is visible.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            cardInput.Visible = flag;
            cardList.Visible = !flag;
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
        }
    }
    /// <summary>
    /// Binds the grid from the cached set. With search text, only rows whose Head Name starts with
    /// that text are shown; the text goes through EscapeLikeValue so LIKE wildcards and quotes in
    /// it match literally. The export link is visible only when at least one row is bound.
    /// </summary>
    private void FillGridView()
    {
        try
        {
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    DataRow[] drow = vsMasterDataSet.Tables[0].Select("[Head Name] like '" + CeaseFireLibrary.Helper.EscapeLikeValue(txtSearch.Text) + "%'");
                    if (drow != null && drow.Length > 0)
                    {
                        grdMasterView.DataSource = drow.CopyToDataTable();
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
                    // With no search text, the whole DataSet is bound, and the grid shows its
                    // first table.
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
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
        }
    }
    /// <summary>
    /// Links each entry control to the next one in form order, from month through year, head, bill
    /// fields and remarks to the save button, and links the search box to its button. It is called
    /// on every request from Page_Load as well as after cancel and view.
    /// </summary>
    private void SetCtrlFocus()
    {

        CeaseFireLibrary.EnterKeyHelper.AddAttributesddlToddl(ddlMonth, ddlYear);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesddlistToTxtBox(ddlYear, txtHeadName);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtHeadName, txtBillNo);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtBillNo, txtBillDate);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtBillDate, txtBillAmount);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtBillAmount, txtClaimAmount);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtClaimAmount, txtRemarks);
        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToHtmlBtn(txtRemarks, htmlSave);

        CeaseFireLibrary.EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }
    /// <summary>
    /// Resets the input form. Selecting the current month and year relies on BindMonth and BindYear
    /// having filled the lists, since both always include those values.
    /// </summary>
    private void ClearControl()
    {
        vsDataSet = null;
        ddlMonth.SelectedValue = DateTime.Today.Month.ToString();
        ddlYear.SelectedValue = DateTime.Today.Year.ToString();
        txtHeadName.Text = string.Empty;
        txtEligibleAmount.Text = string.Empty;
        txtBillNo.Text = string.Empty;
        txtBillAmount.Text = string.Empty;
        // The bill date defaults to today in the day/month/year form that the save path later
        // converts and checks.
        txtBillDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtRemarks.Text = string.Empty;

        ddlMonth.Focus();
    }

    /// <summary>
    /// When a head is entered, looks up its ID from the code in the text and shows the session
    /// employee's eligible amount for that head. Errors show the full exception text rather than
    /// only its message.
    /// </summary>
    protected void txtHeadName_TextChanged(object sender, EventArgs e)
    {
        try
        {
            Guid headID = CeaseFireLibrary.PKMaster.GetHeadID(CeaseFireLibrary.Helper.GetCode(txtHeadName.Text));

            txtEligibleAmount.Text = (CeaseFireLibrary.InformationManager.GetEmployeeWiseHeadAmount(CeaseFireLibrary.SessionManager.EmployeeID, headID)).ToString();

            txtBillNo.Focus();
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.ToString());
        }

    }
    /// <summary>
    /// Validates the claim in a fixed order and stops at the first failure, showing a message and
    /// usually focusing the offending field. Only when every check passes is the image saved and
    /// the claim stored, so a rejected claim writes no file.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            Guid empid = CeaseFireLibrary.PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtEmployeeName.Text));
            if (empid == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Check Employee Name !");
                return;
            }
            // The annual balance stays 0 when no row comes back, so an employee without
            // reimbursement data is rejected by the next check.
            double balAmtAnnual = 0;
            DataSet dsBalance = CeaseFireLibrary.InformationManager.GetEmployeeWiseTotalReImbursement(CeaseFireLibrary.SessionManager.EmployeeID);
            if (dsBalance != null && dsBalance.Tables.Count > 0 && dsBalance.Tables[0].Rows.Count > 0)
            {
                balAmtAnnual = CeaseFireLibrary.GenericConversion.ConvertToDouble(dsBalance.Tables[0].Rows[0]["BalanceAnnualReimbursement"].ToString());
            }
            if (balAmtAnnual <= 0)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "You do not have Balance Amt (Annual) to claim Re-Imbursement !");
                return;
            }

            int monthid = CeaseFireLibrary.GenericConversion.ConvertToInt32(ddlMonth.SelectedValue);

            // A month after the current one is rejected. The year check below only rejects years
            // before the current one.
            if (monthid > System.DateTime.Now.Month)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please check Month !");
                ddlMonth.Focus();
                return;
            }

            int yearid = CeaseFireLibrary.GenericConversion.ConvertToInt32(ddlYear.SelectedValue);
            if (yearid < System.DateTime.Now.Year)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please check Year. Only Current Year Allow !");
                ddlYear.Focus();
                return;
            }

            Guid headID = CeaseFireLibrary.PKMaster.GetHeadID(CeaseFireLibrary.Helper.GetCode(txtHeadName.Text));
            if (headID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Check Head Name !");
                return;
            }

            // The eligible amount is fetched again here instead of being read from
            // txtEligibleAmount, so the value shown on screen does not decide the limit.
            double eligibleamt = CeaseFireLibrary.GenericConversion.ConvertToDouble((CeaseFireLibrary.InformationManager.GetEmployeeWiseHeadAmount(CeaseFireLibrary.SessionManager.EmployeeID, headID)).ToString());
            if (eligibleamt <= 0)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Allot Eligible Amount !");
                return;
            }

            // The pattern needs at least two characters: a leading letter or digit, then one or
            // more letters, digits, spaces or the listed punctuation. For example, A1 and INV-22
            // pass, while A alone or -12 fails.
            if (string.IsNullOrEmpty(txtBillNo.Text) || txtBillNo.ToString().Length == 1 || !Regex.IsMatch(txtBillNo.Text, "^[a-zA-Z0-9][a-zA-Z0-9\\s.\\?\\,\\'\\;\\:\\!\\-]+$"))
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Check Bill No !");
                txtBillNo.Focus();
                return;
            }

            double billamount = CeaseFireLibrary.GenericConversion.ConvertToDouble(txtBillAmount.Text);
            if (billamount <= 0)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Check Bill Amount !");
                txtBillAmount.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtBillDate.Text))
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Check Bill Date !");
                return;
            }

            DateTime billdate = CeaseFireLibrary.GenericConversion.ConvertToDateTime(txtBillDate.Text);

            // ValidateDateByCurrentDate rejects dates after today; the year check that follows
            // then rejects dates in any year other than the current one.
            if (!CeaseFireLibrary.Helper.ValidateDateByCurrentDate(txtBillDate.Text))
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Bill Date can not be greater than today date !");
                txtBillDate.Focus();
                return;
            }

            if (billdate.Date.Year != DateTime.Now.Year)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Only current year allowed !");
                txtBillDate.Focus();
                return;
            }

            // The claim must be positive and no more than the eligible amount, the annual balance
            // and the bill amount. For example, with eligible 5000, balance 3000, bill 4000 and
            // claim 3500, the balance check is the one that fails.
            double claimamount = CeaseFireLibrary.GenericConversion.ConvertToDouble(txtClaimAmount.Text);
            if (claimamount <= 0)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Check Claim Amount !");
                txtClaimAmount.Focus();
                return;
            }
            if (claimamount > eligibleamt)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Claim Amount must less than Eligible Amount !");
                txtClaimAmount.Focus();
                return;
            }

            if (claimamount > balAmtAnnual)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Claim Amount must less than Balance Amt (Annual) !");
                txtClaimAmount.Focus();
                return;
            }
            if (claimamount > billamount)
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Claim Amount must less than Bill Amount !");
                txtClaimAmount.Focus();
                return;
            }

            string save_path = null;
            if (fuBill.HasFile)
            {
                // The extension is compared in lower case, so .JPG or .Png are accepted as well as
                // lower-case names.
                if ((Path.GetExtension(fuBill.FileName.ToString()).ToLower() == ".jpeg")
                        || (Path.GetExtension(fuBill.FileName.ToString()).ToLower() == ".jpg")
                        || (Path.GetExtension(fuBill.FileName.ToString()).ToLower() == ".png"))
                {
                    // The BillPath setting is both the folder under the application root where
                    // files are written and the virtual path stored with the claim.
                    if (ConfigurationManager.AppSettings["BillPath"] == null)
                    {
                        MessageBox.Show(Message.MessageType.RedAltWarning, "Image Path missing in configuration !");
                        return;
                    }

                    string fileName = Path.GetFileName(this.fuBill.PostedFile.FileName);
                    string billPath = ConfigurationManager.AppSettings["BillPath"].ToString();
                    string touploadDir = Server.MapPath("~") + "\\" + billPath + "";
                    if (!Directory.Exists(touploadDir))
                    {
                        Directory.CreateDirectory(touploadDir);
                    }
                    // The posted file name gets a timestamp prefix down to the second, so two
                    // uploads with the same name at different times do not overwrite each other.
                    string newFile = (DateTime.Now.ToString("ddMMMyyyHHmmss") + "_" + fileName);
                    string fullpath = touploadDir + "\\" + newFile;
                    fuBill.SaveAs(fullpath);

                    // Stored as an app-relative path such as ~/Bills/name.jpg; lbtnFilePath_Click
                    // later turns a path of this form into a browser URL.
                    save_path = "~/" + billPath + "/" + newFile;
                }
                else
                {
                    MessageBox.Show(Message.MessageType.RedAltWarning, "Ony JPG/JPEG/PNG allowed !");
                    return;
                }

            }
            else
            {
                MessageBox.Show(Message.MessageType.RedAltWarning, "Please Upload Bill Scan Copy !");
                fuBill.Focus();
                return;
            }

            // Bill number and remarks are upper-cased before saving; the session employee ID is
            // passed last, separately from the claim's employee ID.
            CeaseFireLibrary.TransactionManager.SaveReimbursentClaim(empid, monthid, yearid, headID, eligibleamt, txtBillNo.Text.ToUpper(), billdate,
                    billamount, claimamount, txtRemarks.Text.ToUpper(), save_path.ToString(), CeaseFireLibrary.SessionManager.EmployeeID);

            MessageBox.Show(Message.MessageType.GreenSuccess, "SUCCESS");

            // Reuses the cancel handler to clear the form, return to the list and reload the data
            // so the new claim appears.
            btnCancel_Click(sender, e);
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
            ddlMonth.Focus();
        }
    }
    /// <summary>
    /// Resets the form and returns to a freshly loaded list; it is also the final step of a
    /// successful save.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            Card(false);
            SetCtrlFocus();
            DisableEnable(true);
            GetData();
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
            ddlMonth.Focus();
        }
    }
    /// <summary>
    /// Opens the input card for a new claim. The month and year lists are rebuilt here, and the
    /// employee field is locked to the session user.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            Card(true);
            BindMonth();
            BindYear();
            htmlSave.Visible = true;

            txtEmployeeName.Enabled = false;
            txtEmployeeName.Text = CeaseFireLibrary.SessionManager.EmployeeCodeName;

            // Both figures stay 0 when no reimbursement row is returned, and that is what the
            // read-only boxes then show.
            decimal totalannualreimbursement = 0;
            decimal balanceannualreimbursement = 0;

            DataSet ds = CeaseFireLibrary.InformationManager.GetEmployeeWiseTotalReImbursement(CeaseFireLibrary.SessionManager.EmployeeID);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                totalannualreimbursement = CeaseFireLibrary.GenericConversion.ConvertToDecimal(ds.Tables[0].Rows[0]["TotalAnnualReimbursement"].ToString());
                decimal totalclaimamount = CeaseFireLibrary.GenericConversion.ConvertToDecimal(ds.Tables[0].Rows[0]["TotalClaimAmount"].ToString());
                balanceannualreimbursement = CeaseFireLibrary.GenericConversion.ConvertToDecimal(ds.Tables[0].Rows[0]["BalanceAnnualReimbursement"].ToString());

            }

            txtTotalReImbursement.Text = totalannualreimbursement.ToString();
            txtBalanceAmtAnnual.Text = balanceannualreimbursement.ToString();

            ddlMonth.Focus();
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
        }
    }

    /// <summary>
    /// The new page index must be set before FillGridView rebinds, or the grid would render the old
    /// page. Nothing happens when no data is cached.
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                FillGridView();
            }
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
            ddlMonth.Focus();
        }
    }

    /// <summary>
    /// Hides cells 2 and 13 in header and data rows so those columns remain in the row but are not
    /// rendered. The grid must have at least 14 cells per row, or the exception is caught and
    /// shown.
    /// </summary>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
                e.Row.Cells[13].Visible = false;
            }
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
            ddlMonth.Focus();
        }
    }

    /// <summary>
    /// Finds cached rows whose HeadID equals vsMasterID and puts the first match's Head Name into
    /// ddlMonth.Text, which for a list control selects the item whose value equals that text.
    /// </summary>
    private void ViewRecord()
    {
        DataRow[] DR = vsMasterDataSet.Tables[0].Select("[HeadID]= '" + vsMasterID + "'");
        if (DR != null && DR.Length > 0)
        {
            ddlMonth.Text = DR[0]["Head Name"].ToString();
            ddlMonth.Focus();

            SetCtrlFocus();
        }
    }
    /// <summary>
    /// Only the month list is switched; the other input controls keep their state.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        ddlMonth.Enabled = flag;
    }

    /// <summary>
    /// Exports the same rows the grid shows. Clone copies only the schema, so when a search matches
    /// nothing the export still has column headers but no rows.
    /// </summary>
    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                DataTable exportDt = vsMasterDataSet.Tables[0].Clone();

                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    DataRow[] drow = vsMasterDataSet.Tables[0].Select("[Head Name] like '" + CeaseFireLibrary.Helper.EscapeLikeValue(txtSearch.Text) + "%'");

                    if (drow != null && drow.Length > 0)
                    {
                        exportDt = drow.CopyToDataTable();
                    }
                }
                else
                {
                    exportDt = vsMasterDataSet.Tables[0].Copy();
                }

                // Adds a serial column at position 0 and numbers rows from 1; for example, three
                // exported rows get 1, 2 and 3.
                exportDt.Columns.Add("SL#", typeof(int)).SetOrdinal(0);

                for (int i = 0; i < exportDt.Rows.Count; i++)
                {
                    exportDt.Rows[i]["SL#"] = i + 1;
                }

                CeaseFireLibrary.ExportToExcel.ConvertDtToExcel(exportDt, "EMS_ReImbursementMaster", "");
            }
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
        }
    }

    /// <summary>
    /// Search reruns the filter in FillGridView on the cached set without reloading from the
    /// database.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.Message);
        }
    }
    protected void lbtnFilePath_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton lbtn = sender as LinkButton;
            string file_Path = lbtn.CommandArgument.ToString();

            string host = System.Web.HttpContext.Current.Request.Url.Authority;
            string strPath = file_Path.Remove(0, 1);

            string path = "http://" + host + strPath + "";

            if (!string.IsNullOrEmpty(path))
            {
                // The URL is encoded as a JavaScript string before being embedded in the script,
                // and a new Guid key lets the block register on every click.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), Guid.NewGuid().ToString(), "window.open('" + HttpUtility.JavaScriptStringEncode(path) + "',520,300,'');", true);
            }
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Message.MessageType.RedAltWarning, Ex.ToString());
        }
    }
}
