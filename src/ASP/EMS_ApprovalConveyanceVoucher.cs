/*
 * An ASP.NET Web Forms page where an approver reviews conveyance voucher claims and sets the
 * approved amount for each line. On first load it lists summaries fetched for the signed-in
 * employee in grdMasterView and shows the list card. A row's link button loads that voucher's
 * detail rows into grdTransaction and switches to the input card. Saving checks every approved
 * amount against its claim, picks a finance employee to forward to, and marks each detail row and
 * then the summary as reporting-approved before returning to a refreshed list. State between
 * postbacks lives in ViewState: the selected summary ID, the detail DataSet and the list DataSet
 * used for paging.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;


    public class EMS_ApprovalConveyanceVoucher : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// ViewState keys for the three properties below. Each key must stay distinct, or one
        /// property would overwrite another's stored value.
        /// </summary>
        private const string kMasterDataSet = "vsMasterDataSet";
        
        private const string kMasterID = "vsMasterID";
        
        private const string kDataSet = "vsDataSet";
        
        protected global::Message MessageBox;
        
        protected global::System.Web.UI.UpdateProgress UpdateProgress3;
        
        protected global::System.Web.UI.WebControls.Label lblheader;
        
        protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeName;
        
        protected global::System.Web.UI.WebControls.GridView grdTransaction;
        
        protected global::System.Web.UI.WebControls.Panel divDetail;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputButton htmlSave;
        
        protected global::System.Web.UI.WebControls.Button btnSave;
        
        protected global::System.Web.UI.WebControls.Button btnCancel;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardInput;
        
        protected global::System.Web.UI.WebControls.Label lblheader2;
        
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        
        protected global::System.Web.UI.WebControls.Button btnSearch;
        
        protected global::System.Web.UI.WebControls.GridView grdMasterView;
        
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardList;
        
        protected global::System.Web.UI.UpdatePanel uppnlForAll;
        
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The stored Guid is read back through ToString and the Guid constructor. When nothing is
        /// stored, the result is Guid.Empty, which btnSave_Click treats as no voucher selected.
        /// ClearControl resets it to Empty.
        /// </summary>
        private System.Guid vsMasterID {
            get {
                if ((this.ViewState[kMasterID] != null)) {
                    return new System.Guid(this.ViewState[kMasterID].ToString());
                }
                return System.Guid.Empty;
            }
            set {
                this.ViewState[kMasterID] = value;
            }
        }
        
        /// <summary>
        /// Holds the detail DataSet of the selected voucher. FillConveyanceVoucherGridView sets it
        /// and reads it back. The 'as' cast yields null if the stored object is not a DataSet.
        /// </summary>
        private System.Data.DataSet vsMasterDataSet {
            get {
                if ((this.ViewState[kMasterDataSet] != null)) {
                    return (this.ViewState[kMasterDataSet] as System.Data.DataSet);
                }
                else {
                    return null;
                }
            }
            set {
                this.ViewState[kMasterDataSet] = value;
            }
        }
        
        /// <summary>
        /// Caches the list results so paging can rebind without running the query again.
        /// FillMasterGridView replaces it on first load, search and cancel.
        /// </summary>
        private System.Data.DataSet vsDataSet {
            get {
                if ((this.ViewState[kDataSet] != null)) {
                    return (this.ViewState[kDataSet] as System.Data.DataSet);
                }
                else {
                    return null;
                }
            }
            set {
                this.ViewState[kDataSet] = value;
            }
        }
        
        /// <summary>
        /// Page_Load method.
        /// </summary>
        /// <param name="sender"> sender as a object.</param>
        /// <param name="e"> e as a EventArgs.</param>
        protected void Page_Load(object sender, System.EventArgs e) {
            try {
                // A missing company name in the session is taken to mean no one is signed in, so
                // the user is sent to the login page.
                if ((string.IsNullOrEmpty(global::CeaseFireLibrary.SessionManager.CompanyName) == true)) {
                    this.Response.Redirect("~/LogIn.aspx");
                }
                // Hidden at the start of every request. Handlers later in the request call Show
                // when they have something to report.
                this.MessageBox.Visible = false;
                // Runs only on the first request. Postbacks rely on ViewState and control state
                // for the grids, labels and card visibility.
                if ((this.Page.IsPostBack == false)) {
                    string menuName = global::CeaseFireLibrary.Helper.GetMenuName("EXPENSE MANAGEMENT");
                    string menuParentName = global::CeaseFireLibrary.Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                    // The header labels are changed only when a menu name is found; otherwise they
                    // keep their markup text.
                    if (!string.IsNullOrEmpty(menuName)) {
                        this.lblheader.Text = menuName;
                        this.lblheader2.Text = menuParentName;
                    }
                    this.FillMasterGridView();
                    this.Card(true);
                    this.htmlSave.Visible = true;
                    this.txtSearch.Focus();
                }
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
        
        /// <summary>
        /// Card method.
        /// </summary>
        /// <param name="flag"> flag as a bool.</param>
        private void Card(bool flag) {
            try {
                // Card(true) shows the list and hides the input card, and Card(false) does the
                // reverse, so exactly one of the two is visible.
                this.cardInput.Visible = (flag != true);
                this.cardList.Visible = flag;
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.ToString());
            }
        }
        
        /// <summary>
        /// DisableEnable method.
        /// </summary>
        /// <param name="flag"> flag as a bool.</param>
        private void DisableEnable(bool flag) {
            this.txtEmployeeName.Enabled = flag;
        }


        private void FillConveyanceVoucherGridView(System.Guid  ConveyanceVoucherSummeryID)
        {
            try
            {
                // The first row of the first table supplies both the employee name and the summary
                // ID. So vsMasterID comes from the fetched data, not directly from the link's
                // argument.
                this.vsMasterDataSet = global::CeaseFireLibrary.InformationManager.GetConveyanceVoucherDetail(ConveyanceVoucherSummeryID);
                if (((this.vsMasterDataSet != null)
                            && ((this.vsMasterDataSet.Tables.Count > 0)
                            && (this.vsMasterDataSet.Tables[0].Rows.Count > 0))))
                {
                    this.txtEmployeeName.Text=vsMasterDataSet.Tables[0].Rows[0]["Employee Name"].ToString();
                    // For example, a row whose ConveyanceVoucherSummaryID holds a Guid string sets
                    // vsMasterID to that Guid. btnSave_Click then uses it to fetch the summary row
                    // to update.
                    vsMasterID= global::CeaseFireLibrary.GenericConversion.ConvertToGUID(vsMasterDataSet.Tables[0].Rows[0]["ConveyanceVoucherSummaryID"].ToString());
                    // The whole DataSet is bound with no DataMember set, so the GridView shows its
                    // first table.
                    this.grdTransaction.DataSource = this.vsMasterDataSet;
                    this.grdTransaction.DataBind();
                }
                else
                {
                    // On an empty result only the grid is cleared; txtEmployeeName and vsMasterID
                    // keep whatever values they already had.
                    this.grdTransaction.DataSource = null;
                    this.grdTransaction.DataBind();
                }
            }
            catch (System.Exception ex)
            {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }




        /// <summary>
        /// Loads the claims waiting for the signed-in employee that match txtSearch and stores them
        /// in vsDataSet for paging.
        /// </summary>
        private void FillMasterGridView()
        {
            try
            {
                // The summary data for the session's employee goes through Helper.Search with the
                // search box text and the two column names "Voucher No" and "Employee Name". The
                // result is cached for paging.
                this.vsDataSet = global::CeaseFireLibrary.Helper.Search(global::CeaseFireLibrary.InformationManager.GetConveyanceVoucherSummary(global::CeaseFireLibrary.SessionManager.EmployeeID), this.txtSearch.Text, "Voucher No", "Employee Name");
                if (((this.vsDataSet != null)
                            && ((this.vsDataSet.Tables.Count > 0)
                            && (this.vsDataSet.Tables[0].Rows.Count > 0))))
                {
                    this.grdMasterView.DataSource = this.vsDataSet;
                    this.grdMasterView.DataBind();
                    this.txtSearch.Focus();
                }
                else
                {
                    // Binding a null source clears every row from the list grid.
                    this.grdMasterView.DataSource = null;
                    this.grdMasterView.DataBind();
                    this.txtSearch.Focus();
                }
            }
            catch (System.Exception ex)
            {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// SetGrdCtrlFocus method.
        /// </summary>
        private void SetGrdCtrlFocus()
        {
        }
        
        /// <summary>
        /// ClearControl method.
        /// </summary>
        private void ClearControl() {
            // Resetting vsMasterID to Empty means a save without selecting another voucher stops
            // at the first check in btnSave_Click.
            this.htmlSave.Visible = true;
            this.vsMasterID = System.Guid.Empty;
            this.txtEmployeeName.Text = string.Empty;
            this.grdTransaction.DataSource = null;
            this.grdTransaction.DataBind();
        }
        
        /// <summary>
        /// ClearDetailControl method.
        /// </summary>
        private void ClearDetailControl() {

        }
        
        
        
        protected void btnSave_Click(object sender, System.EventArgs e) {
            try {
                // Checks run in order: selected voucher, employee name, detail rows present,
                // approved amounts, finance employee. Any failure returns before anything is
                // written.
                if ((this.vsMasterID == System.Guid.Empty)) {
                    this.MessageBox.Show(Message.MessageType.Error, "Please Contact to Branch !");
                    return;
                }
                // The name box text is passed through Helper.GetCode and then
                // PKMaster.GetEmployeeID. An Empty result stops the save and returns focus to the
                // name box.
                System.Guid employeeID = global::CeaseFireLibrary.PKMaster.GetEmployeeID(global::CeaseFireLibrary.Helper.GetCode(this.txtEmployeeName.Text));
                if ((employeeID == System.Guid.Empty)) {
                    this.MessageBox.Show(Message.MessageType.Error, "Please check Employee name !");
                    this.txtEmployeeName.Focus();
                    return;
                }

                if ((this.grdTransaction.Rows.Count <= 0)) {
                    this.MessageBox.Show(Message.MessageType.Error, "There is no record to rate !");
                    return;
                }
                Label lblUserClaimed;
                Label lblConveyanceVoucherDetailID;
                TextBox txtApproveAmount;
                // This first pass checks every row before any write, so one bad amount means no
                // row is saved. For example, a claim of 500 with 600 entered is rejected and focus
                // moves to that row's box.
                for (int i = 0; (i < this.grdTransaction.Rows.Count); i++)
                {

                        lblUserClaimed = ((Label)(this.grdTransaction.Rows[i].FindControl("lblUserClaimed")));
                        lblConveyanceVoucherDetailID = ((Label)(this.grdTransaction.Rows[i].FindControl("lblConveyanceVoucherDetailID")));
                        txtApproveAmount = ((TextBox)(this.grdTransaction.Rows[i].FindControl("txtApproveAmount")));
                        // Only a strictly greater amount is rejected; an approved amount equal to
                        // the claim, or lower, passes.
                        if (global::CeaseFireLibrary.GenericConversion.ConvertToDecimal(txtApproveAmount.Text) > global::CeaseFireLibrary.GenericConversion.ConvertToDecimal(lblUserClaimed.Text))
                        { this.MessageBox.Show(Message.MessageType.Error, "Approve Amount cannaot be grater then User Claimed !"); txtApproveAmount.Focus(); return; }
                }
                System.Guid Forwordto = System.Guid.Empty;
                // The first row returned supplies the finance employee the voucher is forwarded
                // to. No rows, or an Empty ID, stops the save.
                System.Data.DataSet dsFinanceEmployee = global::CeaseFireLibrary.InformationManager.GetFinanceEmployee(global::CeaseFireLibrary.SessionManager.EmployeeID, global::CeaseFireLibrary.SessionManager.OfficeID, global::CeaseFireLibrary.SessionManager.IsHeadOffice);
                if (dsFinanceEmployee != null && dsFinanceEmployee.Tables.Count > 0 && dsFinanceEmployee.Tables[0].Rows.Count > 0)
                {
                    Forwordto = global::CeaseFireLibrary.GenericConversion.ConvertToGUID(dsFinanceEmployee.Tables[0].Rows[0]["EmployeeID"].ToString());
                }
                if (Forwordto == System.Guid.Empty) { this.MessageBox.Show(Message.MessageType.Error, "Finance Employee not Present !"); return; }
                // The summary row is fetched and changed here but written only after every detail
                // row has been passed to Update.
                System.Data.DataRow myRow = global::CeaseFireLibrary.InformationManager.GetDataRow("EMS_ConveyanceVoucherSummary", "ConveyanceVoucherSummaryID", vsMasterID.ToString());
                myRow["ModifiedBy"] = global::CeaseFireLibrary.SessionManager.EmployeeID;
                myRow["ModifiedOn"]=DateTime.Now;
                myRow["ForwardToFinance"] = Forwordto;
                myRow["IsReportingApprove"] = true;
                myRow["IsFinanceApprove"] = false;
                
                
                // Each detail row is updated with its own call. If one throws, the catch reports
                // the error, and the summary update at the end is not reached.
                for (int i = 0; (i < this.grdTransaction.Rows.Count); i++)
                {
                    lblUserClaimed = ((Label)(this.grdTransaction.Rows[i].FindControl("lblUserClaimed")));
                    lblConveyanceVoucherDetailID = ((Label)(this.grdTransaction.Rows[i].FindControl("lblConveyanceVoucherDetailID")));
                    txtApproveAmount = ((TextBox)(this.grdTransaction.Rows[i].FindControl("txtApproveAmount")));

                    // The detail row is looked up by the ID text held in the row's
                    // lblConveyanceVoucherDetailID label.
                    System.Data.DataRow Row = global::CeaseFireLibrary.InformationManager.GetDataRow("EMS_ConveyanceVoucherDetail", "ConveyanceVoucherDetailID", lblConveyanceVoucherDetailID.Text.ToString());
                    Row["IsReportingApprove"] = true;                    
                    Row["ReportingApproveAmount"] = global::CeaseFireLibrary.GenericConversion.ConvertToDecimal(txtApproveAmount.Text);
                    Row["IsFinanceApprove"] = false;
                    global::CeaseFireLibrary.TransactionManager.Update(Row, "EMS_ConveyanceVoucherDetail");
                   
                }
                
               

                global::CeaseFireLibrary.TransactionManager.Update(myRow, "EMS_ConveyanceVoucherSummary");
                
                this.MessageBox.Show(Message.MessageType.Success, "SUCCESS");
                // Reuses the cancel handler to clear the form, re-query the list and show the list
                // card. The success message stays visible because nothing in that path hides it.
                this.btnCancel_Click(sender, e);
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
        
        
        /// <summary>
        /// Clears the selection and detail grid, re-runs the list query with the current search
        /// text, and switches back to the list card.
        /// </summary>
        protected void btnCancel_Click(object sender, System.EventArgs e) {
            try {
                this.ClearControl();
                this.FillMasterGridView();
                this.Card(true);
                this.txtSearch.Focus();
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
                this.txtEmployeeName.Focus();
            }
        }

      

        
        /// <summary>
        /// Handles row creation for the detail grid; the body does no work, so rows are left as
        /// bound.
        /// </summary>
        protected void grdTransaction_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
            try {
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
        
       
        /// <summary>
        /// Paging rebinds from the cached vsDataSet. If that cache is null, the page index is not
        /// changed and the grid is not rebound.
        /// </summary>
        protected void grdMasterView_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e) {
            try {
                if ((this.vsDataSet != null)) {
                    grdMasterView.PageIndex = e.NewPageIndex;
                    this.grdMasterView.DataSource = this.vsDataSet;
                    this.grdMasterView.DataBind();
                }
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
        
        protected void grdMasterView_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
            try {
                if ((e.Row.RowType.Equals(DataControlRowType.DataRow)
                            || e.Row.RowType.Equals(DataControlRowType.Header))) {
                    // Cells[2] is the third column. Hiding it in both header and data rows keeps
                    // the columns aligned; pager and footer rows are left untouched.
                    e.Row.Cells[2].Visible = false;
                }
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
        
        protected void btnSearch_Click(object sender, System.EventArgs e) {
            try {
                // Re-runs the list query with the new search text; the grid's current page index
                // is not reset here.
                this.FillMasterGridView();
                txtSearch.Focus();
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
        
        protected void lnkUpdate_Click(object sender, System.EventArgs e) {
            try {
                try {
                    // The link's CommandArgument carries the summary ID as text, and ConvertToGUID
                    // turns it into a Guid. If the sender is not a LinkButton, the null reference
                    // is caught by the inner handler, which shows the full exception text.
                    System.Web.UI.WebControls.LinkButton lnkButton = (sender as System.Web.UI.WebControls.LinkButton);
                    this.FillConveyanceVoucherGridView(global::CeaseFireLibrary.GenericConversion.ConvertToGUID(lnkButton.CommandArgument));
                    // Switches to the input card after loading the detail grid.
                    this.Card(false);
                }
                catch (System.Exception ex) {
                    this.MessageBox.Show(Message.MessageType.Error, ex.ToString());
                }
            }
            catch (System.Exception ex) {
                this.MessageBox.Show(Message.MessageType.Error, ex.Message);
            }
        }
    }
}
