public partial class EMS_TransportModeMaster
{
    protected global::Message MessageBox;
    protected global::System.Web.UI.WebControls.Label lblheader;
    protected global::System.Web.UI.WebControls.TextBox txtTransportModeCode;
    protected global::System.Web.UI.WebControls.TextBox txtTransportModeName;
    protected global::System.Web.UI.WebControls.DropDownList ddlTransportType;
    protected global::System.Web.UI.WebControls.TextBox txtRatePerKm;
    protected global::System.Web.UI.WebControls.TextBox txtWithEffectiveFrom;
    protected global::System.Web.UI.WebControls.CheckBox chkIsBillRequired;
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
