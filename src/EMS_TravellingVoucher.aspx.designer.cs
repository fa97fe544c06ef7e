public partial class EMS_TravellingVoucher
{
    protected global::Message MessageBox;
    protected global::System.Web.UI.WebControls.Label lblheader;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtExpenseHead;
    protected global::System.Web.UI.WebControls.TextBox txtExpenseStartDate;
    protected global::System.Web.UI.WebControls.TextBox txtExpenseEndDate;
    protected global::System.Web.UI.WebControls.TextBox txtAmount;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload;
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
