/*
 * Signs in by employee code alone and copies the employee's company, office and reporting details
 * into SessionManager. A fresh visit with a company name already in the session skips straight to
 * the menu. ShowMenu hides the sign-in panel and binds the Menu table's pages to the repeater.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CeaseFireLibrary;

/// <summary>
/// Stand-in sign-in: an employee code (no password) fills the session from the employee's row, then the
/// menu's pages are listed as links.
/// </summary>
public partial class LogIn : System.Web.UI.Page
{
    protected Message MessageBox;
    protected HtmlGenericControl divSignIn;
    protected TextBox txtEmployeeCode;
    protected Button btnSignIn;
    protected Label lblEmployee;
    protected Repeater rptMenu;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Hidden on every request, so a message shows only on the response that called Show.
        MessageBox.Visible = false;
        if (!IsPostBack && !string.IsNullOrEmpty(SessionManager.CompanyName))
        {
            ShowMenu();
        }
    }

    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        // The code is trimmed and both sides are upper-cased, so " ab12 " matches AB12. Only
        // active employees qualify.
        DataTable employee = Db.Query("select c.CompanyName, e.EmployeeID, e.EmployeeCode || ' - ' || e.EmployeeName as CodeName, o.OfficeID, o.OfficeCode, "
            + "o.IsHeadOffice, e.ReportingTo from Employee e join Office o on o.OfficeID = e.OfficeID join Company c on c.CompanyID = o.CompanyID "
            + "where upper(e.EmployeeCode) = upper(@p0) and e.IsActive", txtEmployeeCode.Text.Trim()).Tables[0];
        if (employee.Rows.Count == 0)
        {
            MessageBox.Show(Message.MessageType.Error, "Please Check Employee Code !");
            return;
        }
        DataRow row = employee.Rows[0];
        SessionManager.CompanyName = row["CompanyName"].ToString();
        SessionManager.EmployeeID = (Guid)row["EmployeeID"];
        SessionManager.EmployeeCodeName = row["CodeName"].ToString();
        SessionManager.OfficeID = (Guid)row["OfficeID"];
        SessionManager.OfficeCode = row["OfficeCode"].ToString();
        SessionManager.IsHeadOffice = (bool)row["IsHeadOffice"];
        // A null ReportingTo arrives as DBNull, which as Guid? turns into null and so becomes
        // Guid.Empty.
        SessionManager.ReportingEmployeeID = row["ReportingTo"] as Guid? ?? Guid.Empty;
        ShowMenu();
    }

    private void ShowMenu()
    {
        divSignIn.Visible = false;
        // Encoded because the label's text is written as HTML.
        lblEmployee.Text = Server.HtmlEncode(SessionManager.EmployeeCodeName + ", " + SessionManager.CompanyName);
        rptMenu.DataSource = Db.Query("select PageName, MenuName from Menu order by MenuName");
        rptMenu.DataBind();
    }
}
