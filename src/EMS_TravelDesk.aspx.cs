/*
 * Records the ticket and hotel booking documents for tour plans. The first load lists tour plan
 * summaries for the signed-in employee, filtered by the search box. A row link loads that plan's
 * detail lines and shows the input card, and the summary ID and both data sets persist in
 * ViewState across postbacks. Save checks every line's two uploads by extension and by decoded
 * content, stores each file under the configured BillPath folder with a unique name, and
 * bulk-inserts one EMS_TravelDesk row per line holding the app-relative paths. Afterwards the form
 * is cleared and the list reloaded.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.IO;
using CeaseFireLibrary;
using System.Drawing;
using System.Drawing.Imaging;

public partial class EMS_TravelDesk : System.Web.UI.Page
{

    #region Constant ------------------------------------------------------------
    /// <summary>
    /// These are the ViewState keys for the three properties below; each must stay distinct.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    private const string kDataSet = "vsDataSet";
    #endregion


    #region "Property"
    /// <summary>
    /// Holds the summary ID of the tour plan open in the input card. It is kept in ViewState from
    /// the link click to the Save postback and reads as Guid.Empty when unset, which btnSave_Click
    /// rejects.
    /// </summary>
    private Guid vsMasterID
    {
        get
        {
            if (ViewState[kMasterID] != null)
                return new Guid(ViewState[kMasterID].ToString());
            return Guid.Empty;
        }
        set
        {
            ViewState[kMasterID] = value;
        }
    }
    /// <summary>
    /// Holds the detail lines of the open plan as loaded by FillTourPlanGridView, and is null until
    /// set.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
                return ViewState[kMasterDataSet] as DataSet;
            return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }


    /// <summary>
    /// Holds the filtered tour plan list bound to grdMasterView. Paging acts only when this is
    /// non-null.
    /// </summary>
    private DataSet vsDataSet
    {
        get
        {
            if (ViewState[kDataSet] != null)
                return ViewState[kDataSet] as DataSet;
            return null;
        }
        set
        {
            ViewState[kDataSet] = value;
        }
    }
    #endregion


    #region "Events"

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // If the session has no company name, the user is redirected to the login page.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }


            MessageBox.Visible = false;
            // Setup runs on the first request only. On postbacks, control state comes from
            // ViewState, and the handlers reload what they need.
            if (!Page.IsPostBack)
            {
                string menuName = Helper.GetMenuName("EXPENSE MANAGEMENT");
                string menuParentName = Helper.GetMenuNameWithParentMenuName("EXPENSE MANAGEMENT");
                if (!string.IsNullOrEmpty(menuName))
                {
                    lblheader.Text = menuName;
                    lblheader2.Text = menuParentName;
                }
                FillMasterGridView();
                Card(true);
                htmlSave.Visible = true;
                txtSearch.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Passing true shows the list card and hides the input card; false does the reverse, so
    /// exactly one card is visible.
    /// </summary>
    private void Card(bool flag)
    {
        try
        {
            cardInput.Visible = !flag;
            cardList.Visible = flag;
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.ToString());
        }
    }

    #endregion
    #region "DisableEnableMethod"

    private void DisableEnable(bool flag)
    {
        txtEmployeeName.Enabled = flag;
    }
    #endregion

    #region "FillGridMethod"

    /// <summary>
    /// The first returned row supplies the employee name and the TourPlanSummaryID kept in
    /// vsMasterID. With no rows, the grid is emptied and vsMasterID keeps its previous value.
    /// </summary>
    private void FillTourPlanGridView(Guid TourPlanSummeryID)
    {
        try
        {
            vsMasterDataSet = InformationManager.GetTourPlanDetailForTravelDesk(TourPlanSummeryID);
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                txtEmployeeName.Text = vsMasterDataSet.Tables[0].Rows[0]["Employee Name"].ToString();
                vsMasterID = GenericConversion.ConvertToGUID(vsMasterDataSet.Tables[0].Rows[0]["TourPlanSummaryID"].ToString());
                grdTransaction.DataSource = vsMasterDataSet;
                grdTransaction.DataBind();
            }
            else
            {
                grdTransaction.DataSource = null;
                grdTransaction.DataBind();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    private void FillMasterGridView()
    {
        try
        {
            // The list is fetched again on every call for the signed-in employee. It is then
            // passed to Helper.Search with the search text and the Tour Plan No and Employee Name
            // columns. An empty result binds null.
            vsDataSet = Helper.Search(InformationManager.GetTourPlanSummary(SessionManager.EmployeeID), txtSearch.Text, "Tour Plan No", "Employee Name");
            if (vsDataSet != null && vsDataSet.Tables.Count > 0 && vsDataSet.Tables[0].Rows.Count > 0)
            {
                grdMasterView.DataSource = vsDataSet;
                grdMasterView.DataBind();
                txtSearch.Focus();
            }
            else
            {
                grdMasterView.DataSource = null;
                grdMasterView.DataBind();
                txtSearch.Focus();
            }


        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    #endregion

    #region "Helper Method"


    private void SetGrdCtrlFocus()
    {

    }

    /// <summary>
    /// Judges the upload by its bytes, not its name. The stream is rewound and decoded by
    /// System.Drawing with image-data validation on, and the upload is accepted only if its format
    /// is JPEG or PNG. Data that cannot be decoded raises ArgumentException, which is reported as
    /// false. The finally block rewinds again, so whatever reads the stream next starts at its
    /// beginning.
    /// </summary>
    private static bool IsJpegOrPngContent(FileUpload upload)
    {
        Stream stream = upload.PostedFile.InputStream;
        try
        {
            stream.Position = 0;
            // Only ArgumentException is caught here; any other exception reaches the catch in
            // btnSave_Click.
            using (System.Drawing.Image img = System.Drawing.Image.FromStream(stream, false, true))
            {
                return img.RawFormat.Equals(ImageFormat.Jpeg) || img.RawFormat.Equals(ImageFormat.Png);
            }
        }
        catch (ArgumentException)
        {
            return false;
        }
        finally
        {
            stream.Position = 0;
        }
    }

    /// <summary>
    /// Returns the page to its no-plan state. Setting vsMasterID to Empty makes Save refuse until
    /// another plan is opened, and the detail grid is unbound.
    /// </summary>
    private void ClearControl()
    {
        htmlSave.Visible = true;
        vsMasterID = Guid.Empty;
        txtEmployeeName.Text = string.Empty;

        grdTransaction.DataSource = null;
        grdTransaction.DataBind();
    }

    private void ClearDetailControl()
    {

    }

    #endregion

    #region "Button Events" 

    /// <summary>
    /// Saves one EMS_TravelDesk row per grid line. Each line must carry both a ticket and a hotel
    /// image. The rows are saved after the loop, so if a later line fails, no row is written; the
    /// earlier lines' files are already stored.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Contact to Branch !");
                return;
            }

            Guid EmployeeID = PKMaster.GetEmployeeID(Helper.GetCode(txtEmployeeName.Text));
            if (EmployeeID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check Employee name !");
                txtEmployeeName.Focus();
                return;
            }

            if (grdTransaction.Rows.Count <= 0)
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to rate !");
                return;
            }

            else
            {
                // The column names set on each row below must exist in this table, or setting them
                // throws.
                DataTable dtTravelDesk = TransactionManager.CreateDataTable("EMS_TravelDesk");
                for (int i = 0; i < grdTransaction.Rows.Count; i++)
                {
                    Label lblTourPlanDetailID = (Label)grdTransaction.Rows[i].FindControl("lblTourPlanDetailID");
                    FileUpload fuTicketBooking = (FileUpload)grdTransaction.Rows[i].FindControl("fuTicketBooking");
                    FileUpload fuHotelBooking = (FileUpload)grdTransaction.Rows[i].FindControl("fuHotelBooking");
                    Guid TourPlanDetailID = GenericConversion.ConvertToGUID(lblTourPlanDetailID.Text);

                    // A line whose detail ID is Guid.Empty stops the save with an admin message.
                    if (TourPlanDetailID == Guid.Empty)
                    {
                        MessageBox.Show(Message.MessageType.Error, "Please Contact to Admin");
                        return;
                    }
                    string DbPathTicketBooking = null;


                    // Ticket Booking  
                    if (fuTicketBooking.HasFile)
                    {
                        // The extension and the content are checked separately, and both must
                        // pass. The lower-cased extension must be .jpeg, .jpg or .png, so
                        // "Scan.PNG" passes. IsJpegOrPngContent must then decode JPEG or PNG data.
                        // Either content type is accepted under any of the three extensions.
                        if ((Path.GetExtension(fuTicketBooking.FileName.ToString()).ToLower() == ".jpeg" || Path.GetExtension(fuTicketBooking.FileName.ToString()).ToLower() == ".jpg" || Path.GetExtension(fuTicketBooking.FileName.ToString()).ToLower() == ".png") && IsJpegOrPngContent(fuTicketBooking))
                        {
                            // The BillPath setting is read for each file; when it is absent, the
                            // save stops before anything is stored for this line.
                            if (ConfigurationManager.AppSettings["BillPath"] == null)
                            {
                                MessageBox.Show(Message.MessageType.Error, "Image Path missing in configuration !");
                                return;
                            }
                            // Path.GetFileName keeps only the name part and drops any folder path
                            // the client sends with the file.
                            string fileName = System.IO.Path.GetFileName(fuTicketBooking.PostedFile.FileName);
                            string strStorePath = ConfigurationManager.AppSettings["BillPath"].ToString();
                            // The physical folder is the site root plus the BillPath value. With a
                            // setting of Uploads, for example, the file lands in the Uploads
                            // folder under the site root.
                            string strStoreWholePath = Server.MapPath("~") + "\\" + strStorePath;

                            // The folder is created on first use, so a missing folder does not
                            // stop the save.
                            if (!Directory.Exists(strStoreWholePath))
                            {
                                Directory.CreateDirectory(strStoreWholePath);
                            }

                            // A timestamp and a new Guid prefix keep uploads of the same file name,
                            // on one line, two lines or in the same second, from overwriting each other.
                            string newFileName = System.DateTime.Now.ToString("ddMMMyyyHHmmss") + "_" + Guid.NewGuid().ToString("N") + "_" + fileName;
                            string savedPath = strStoreWholePath + "\\" + newFileName;

                            fuTicketBooking.SaveAs(savedPath);

                            // The database stores the app-relative form "~/" + BillPath + "/" +
                            // name with forward slashes, not the physical path.
                            DbPathTicketBooking = "~/" + strStorePath + "/" + newFileName;
                        }
                        else
                        {
                            MessageBox.Show(Message.MessageType.Error, "Ony JPG/JPEG/PNG allowed !");
                            return;
                        }
                    }
                    else
                    {
                        // A line without a ticket file stops the save at that line.
                        MessageBox.Show(Message.MessageType.Error, "Please Upload Bill Scan Copy !");
                        fuTicketBooking.Focus();
                        return;
                    }


                    string DbPathHotelBooking = null;

                    // Hotel Booking
                    if (fuHotelBooking.HasFile)
                    {
                        // The hotel file passes through the same extension, content and
                        // configuration checks as the ticket file.
                        if ((Path.GetExtension(fuHotelBooking.FileName.ToString()).ToLower() == ".jpeg" || Path.GetExtension(fuHotelBooking.FileName.ToString()).ToLower() == ".jpg" || Path.GetExtension(fuHotelBooking.FileName.ToString()).ToLower() == ".png") && IsJpegOrPngContent(fuHotelBooking))
                        {
                            if (ConfigurationManager.AppSettings["BillPath"] == null)
                            {
                                MessageBox.Show(Message.MessageType.Error, "Image Path missing in configuration !");
                                return;
                            }
                            string fileName = System.IO.Path.GetFileName(fuHotelBooking.PostedFile.FileName);
                            string strStorePath = ConfigurationManager.AppSettings["BillPath"].ToString();
                            string strStoreWholePath = Server.MapPath("~") + "\\" + strStorePath;

                            if (!Directory.Exists(strStoreWholePath))
                            {
                                Directory.CreateDirectory(strStoreWholePath);
                            }

                            // This name is built the same way as the ticket file's, so the two
                            // uploads on one line cannot overwrite each other even when they share
                            // a file name.
                            string newFileName = System.DateTime.Now.ToString("ddMMMyyyHHmmss") + "_" + Guid.NewGuid().ToString("N") + "_" + fileName;
                            string savedPath = strStoreWholePath + "\\" + newFileName;

                            fuHotelBooking.SaveAs(savedPath);

                            DbPathHotelBooking = "~/" + strStorePath + "/" + newFileName;
                        }
                        else
                        {
                            MessageBox.Show(Message.MessageType.Error, "Ony JPG/JPEG/PNG allowed !");
                            return;
                        }
                    }
                    else
                    {
                        // A missing hotel file stops the save after this line's ticket file has
                        // already been stored.
                        MessageBox.Show(Message.MessageType.Error, "Please Upload Bill Scan Copy !");
                        fuHotelBooking.Focus();
                        return;
                    }


                    #region Save Method

                    // The row is built only once both of this line's files are stored.
                    DataRow Dr = dtTravelDesk.NewRow();

                    // Each row gets a new Guid in TravalDeskID.
                    Dr["TravalDeskID"] = Guid.NewGuid();
                    Dr["TourPlanSummaryID"] = TourPlanDetailID;
                    Dr["TicketDocumentPath"] = DbPathTicketBooking;
                    Dr["HotelDocumentPath"] = DbPathHotelBooking;
                    // The creator is the signed-in employee, and the timestamp is the server's
                    // local time.
                    Dr["CreatedBy"] = SessionManager.EmployeeID;
                    Dr["CreatedOn"] = DateTime.Now;

                    dtTravelDesk.Rows.Add(Dr);
                    #endregion

                }
                // A single SaveThroughSQLBulkCopy call writes every collected row, with null
                // passed as the last argument.
                TransactionManager.SaveThroughSQLBulkCopy(dtTravelDesk, "EMS_TravelDesk", null);

            }

            // After a successful save, the cancel logic clears the form, reloads the list and
            // shows the list card.
            MessageBox.Show(Message.MessageType.Success, "SUCCESS");
            btnCancel_Click(sender, e);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Besides the cancel button, this also runs as the last step of a successful btnSave_Click.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            FillMasterGridView();
            Card(true);
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtEmployeeName.Focus();
        }
    }

    protected void grdTransaction_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:

                    break;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// The new page index is applied only when vsDataSet is non-null; FillMasterGridView then reads
    /// the list again and rebinds the grid.
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                FillMasterGridView();
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Hides the third column in header and data rows alike, so they stay aligned; other row types
    /// keep all their cells.
    /// </summary>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:
                case DataControlRowType.Header:
                    e.Row.Cells[2].Visible = false;

                    break;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            FillMasterGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Parses the clicked link's CommandArgument as the summary ID, fills the detail grid, then
    /// shows the input card. The inner catch shows the full exception text; the outer catch only
    /// gets what escapes the inner one.
    /// </summary>
    protected void lnkUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            try
            {
                LinkButton btn = sender as LinkButton;
                Guid TourPlanSUmmeryID = GenericConversion.ConvertToGUID(btn.CommandArgument);
                FillTourPlanGridView(TourPlanSUmmeryID);
                Card(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Message.MessageType.Error, ex.ToString());
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    #endregion
}
