public partial class EMS_PurposeMaster
{
    protected global::Message MessageBox;
    protected global::System.Web.UI.WebControls.Label lblheader;
    protected global::System.Web.UI.WebControls.TextBox txtPurpose;
    protected global::System.Web.UI.WebControls.CheckBox chkIsActive;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trActive;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton htmlSave;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton htmlUpdate;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardInput;
    protected global::System.Web.UI.WebControls.Label lblheader2;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.LinkButton lnkExport;
    protected global::System.Web.UI.WebControls.GridView grdMasterView;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardList;
}
