public partial class EMS_ReImbursementClaim
{
    protected global::Message MessageBox;
    protected global::System.Web.UI.WebControls.Label lblheader;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtTotalReImbursement;
    protected global::System.Web.UI.WebControls.TextBox txtBalanceAmtAnnual;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.TextBox txtHeadName;
    protected global::System.Web.UI.WebControls.TextBox txtEligibleAmount;
    protected global::System.Web.UI.WebControls.TextBox txtBillNo;
    protected global::System.Web.UI.WebControls.TextBox txtBillDate;
    protected global::System.Web.UI.WebControls.TextBox txtBillAmount;
    protected global::System.Web.UI.WebControls.TextBox txtClaimAmount;
    protected global::System.Web.UI.WebControls.FileUpload fuBill;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton htmlSave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardInput;
    protected global::System.Web.UI.WebControls.Label lblheader2;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.LinkButton lnkExport;
    protected global::System.Web.UI.WebControls.GridView grdMasterView;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardList;
}
