public partial class EMS_ConveyanceVoucher
{
    protected global::Message MessageBox;
    protected global::System.Web.UI.WebControls.Label lblheader;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.DropDownList ddlStartPoint;
    protected global::System.Web.UI.WebControls.DropDownList ddlEndPoint;
    protected global::System.Web.UI.WebControls.TextBox txtDistanceBetweenOfficeHome;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDistance;
    protected global::System.Web.UI.WebControls.TextBox txtDate;
    protected global::System.Web.UI.WebControls.TextBox txtCity;
    protected global::System.Web.UI.WebControls.TextBox txtFromPlace;
    protected global::System.Web.UI.WebControls.TextBox txtToPlace;
    protected global::System.Web.UI.WebControls.TextBox txtPurposeOfVisit;
    protected global::System.Web.UI.WebControls.TextBox txtTransportMode;
    protected global::System.Web.UI.WebControls.TextBox txtTotalKm;
    protected global::System.Web.UI.WebControls.TextBox txtLessKmfromResiToOffice;
    protected global::System.Web.UI.WebControls.TextBox txtRateKm;
    protected global::System.Web.UI.WebControls.TextBox txtNetKmPayable;
    protected global::System.Web.UI.WebControls.TextBox txtAmountClaimed;
    protected global::System.Web.UI.WebControls.TextBox txtUserClaimed;
    protected global::System.Web.UI.WebControls.TextBox txtBillNo;
    protected global::System.Web.UI.WebControls.TextBox txtBillDate;
    protected global::System.Web.UI.WebControls.TextBox txtBillAmount;
    protected global::System.Web.UI.WebControls.FileUpload fuBill;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBill;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton htmlAdd;
    protected global::System.Web.UI.WebControls.GridView grdTransaction;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton htmlSave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardInput;
    protected global::System.Web.UI.WebControls.Label lblheader2;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.GridView grdMasterView;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardList;
}
