public partial class EMS_EmployeeWiseReImbursementHeads
{
    protected global::Message MessageBox;
    protected global::System.Web.UI.WebControls.Label lblheader2;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.LinkButton lnkExport;
    protected global::System.Web.UI.WebControls.GridView grdMasterView;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardList;
}
