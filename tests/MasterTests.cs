/*
 * Exercises the master pages as E001: transport modes, reimbursement heads, finance employees,
 * designation-wise modes and employee-wise heads. Each test follows the same path. It adds with a
 * validation check, searches, opens a row through its lnkUpdate target, updates it, searches again
 * to see the change and exports. The export is then checked for the new values as table cells.
 * Typed text comes back in capitals in the grids, so "Train" is listed as TRAIN and "misc" as
 * MISC.
 */
using static Tests.SiteTests;

namespace Tests;

public class MasterTests
{
    [Fact]
    public void TransportModeMasterAddsSearchesEditsAndExports()
    {
        using var b = SiteTests.SignIn("E001");
        b.Get("/EMS_TransportModeMaster.aspx");
        b.Post("btnAdd");
        // With an empty name the name check fires first, even though the date is valid. The next
        // post, with a name and a past date, reaches the effective-from check.
        b.Post("btnSave", ("txtTransportModeName", ""), ("txtWithEffectiveFrom", Day(1)));
        Assert.Equal("Please Enter Transport Mode Name !", Message(b));
        b.Post("btnSave", ("txtTransportModeName", "Train"), ("txtWithEffectiveFrom", Day(-1)));
        Assert.Equal("With Effective From can not be less than current date !", Message(b));
        b.Post("btnSave", ("txtTransportModeName", "Train"), ("ddlTransportType", "PRIVATE"), ("txtRatePerKm", "2.5"),
            ("txtWithEffectiveFrom", Day(1)), ("chkIsBillRequired", "on"));
        Assert.Equal("Record added successfully !", Message(b));

        b.Post("btnSearch", ("txtSearch", "TRA"));
        var row = b.Rows("grdMasterView").Skip(1).Single();
        Assert.Equal(["TRAIN", "PRIVATE", "2.5", Day(1), "Yes", "Yes"], row.Skip(3));
        b.PostBack(b.PostBackTargets("lnkUpdate").Single());
        // Opening the row for update must put the saved type, date and bill-required tick back
        // into the form.
        Assert.Equal(("PRIVATE", Day(1), "on"), (b.Value("ddlTransportType"), b.Value("txtWithEffectiveFrom"), b.Value("chkIsBillRequired")));
        b.Post("btnUpdate", ("chkIsActive", null));
        Assert.Equal("Record updated successfully !", Message(b));

        b.Post("btnSearch", ("txtSearch", row[2]));
        // The search by row[2] finds the same entry, with the active flag now No.
        Assert.Equal([row[2], "TRAIN", "PRIVATE", "2.5", Day(1), "Yes", "No"], b.Rows("grdMasterView")[1].Skip(2));
        b.PostBack("lnkExport");
        Assert.Contains("<td>TRAIN</td>", b.Html);
    }

    [Fact]
    public void ReImbursementMasterListsSearchesEditsAndExports()
    {
        using var b = SiteTests.SignIn("E001");
        b.Get("/EMS_ReImbursementMaster.aspx");
        // The heads page offers no add button, so the test only lists, searches, edits and
        // exports.
        Assert.DoesNotContain("btnAdd", b.Html);
        Assert.Contains(b.Rows("grdMasterView"), r => r[1] == "MED" && r[2] == "MEDICAL");
        b.Post("btnSearch", ("txtSearch", "MISC"));
        b.PostBack(b.PostBackTargets("lnkUpdate").Single());
        Assert.Equal("MISCELLANEOUS", b.Value("txtHeadName"));
        b.Post("btnUpdate", ("txtHeadCode", "misc"), ("txtHeadName", "Sundry"), ("chkIsActive", null));
        Assert.Equal("Record updated successfully !", Message(b));

        b.Post("btnSearch", ("txtSearch", "SUN"));
        Assert.Equal(["MISC", "SUNDRY", "No"], b.Rows("grdMasterView")[1].Skip(1));
        b.Post("btnSearch", ("txtSearch", "MISC"));
        b.PostBack("lnkExport");
        Assert.Contains("<td>SUNDRY</td>", b.Html);
        // The exported response must not carry the page's __VIEWSTATE, only the table.
        Assert.DoesNotContain("__VIEWSTATE", b.Html);
    }

    [Fact]
    public void FinanceEmployeeAddsSearchesEditsAndExports()
    {
        using var b = SiteTests.SignIn("E001");
        b.Get("/EMS_FinanceEmployee.aspx");
        b.PostBack("btnAdd");
        // An unknown code, X999, posts back with no email or mobile found, and saving then reports
        // the employee name as the problem.
        b.PostBack("txtEmployeeName", ("txtEmployeeName", "X999"));
        Assert.Equal("EMail and Mobile No. Not Found", Message(b));
        b.Post("btnSave");
        Assert.Equal("Please Check Employee Name !", Message(b));
        b.PostBack("txtEmployeeName", ("txtEmployeeName", "E005"));
        // Posting back with E005 fills in that employee's email, which the add then saves.
        Assert.Contains("suresh@demo.example", b.Html);
        b.Post("btnSave");
        Assert.Equal("Record added successfully !", Message(b));

        b.Post("btnCancel");
        b.Post("btnSearch", ("txtSearch", "E005"));
        Assert.Equal(["E005 - SURESH RAO", "suresh@demo.example", "9800000005", "Yes"], b.Rows("grdMasterView")[1].Skip(2));
        b.PostBack(b.PostBackTargets("lnkUpdate").Single());
        // Clearing the email is refused before the other fields are saved. The next post changes
        // the email and deactivates the entry together.
        b.Post("btnUpdate", ("txtEmailID", ""));
        Assert.Equal("Please Enter Email ID !", Message(b));
        b.Post("btnUpdate", ("txtEmailID", "rao@demo.example"), ("chkIsActive", null));
        Assert.Equal("Record updated successfully !", Message(b));

        b.Post("btnSearch", ("txtSearch", "E005"));
        Assert.Equal(["E005 - SURESH RAO", "rao@demo.example", "9800000005", "No"], b.Rows("grdMasterView")[1].Skip(2));
        b.PostBack("lnkExport");
        Assert.Contains("<td>rao@demo.example</td>", b.Html);
    }

    [Fact]
    public void DesignationWiseTransportModeSavesEditsAndExports()
    {
        using var b = SiteTests.SignIn("E001");
        b.Get("/EMS_DesignationWiseTransportMode.aspx");
        b.Post("btnAdd");
        // MANAGER already exists and is refused as a duplicate, while ACCOUNTANT is accepted for
        // processing.
        b.Post("btnProcess", ("txtDesignationName", "MANAGER"));
        Assert.Equal("Duplicate Designation Name Not Allow !", Message(b));
        b.Post("btnProcess", ("txtDesignationName", "ACCOUNTANT"));
        b.Post("btnSave");
        // Saving with no mode ticked is refused, so the header's select-all box is ticked before
        // the next save.
        Assert.Equal("Please select Transport Mode Name !", Message(b));
        // The post name of the select-all checkbox in the header row (ctl01) of grdTransportMode.
        const string all = "grdTransportMode$ctl01$chkSelectAllTransportMode";
        b.PostBack(all, (all, "on"));
        b.Post("btnSave");
        Assert.Equal("Record Save Successfully !", Message(b));

        // The list holds one row per designation and mode. This collects the modes saved for
        // ACCOUNTANT, which must include 0003 - CAR because every mode was ticked.
        var rows = b.Rows("grdMasterView").Skip(1).Where(r => r[2] == "ACCOUNTANT").Select(r => r[3]).ToList();
        Assert.Contains("0003 - CAR", rows);
        b.PostBack(b.PostBackTargets("lnkUpdate")[0]);
        // Reopening the entry must render one chkSelectTransportMode per mode that was saved.
        Assert.Equal(rows.Count, b.Fields().Keys.Count(k => k.EndsWith("chkSelectTransportMode")));
        b.Post("btnUpdate", ("grdTransportMode$ctl04$chkSelectTransportMode", null));
        Assert.Equal("Record Update Successfully !", Message(b));

        b.Post("btnSearch", ("txtSearch", "0003"));
        Assert.Equal(["MANAGER"], b.Rows("grdMasterView").Skip(1).Select(r => r[2]));
        b.Post("btnSearch", ("txtSearch", ""));
        b.PostBack("lnkExport");
        Assert.Contains("<td>0002 - BIKE</td>", b.Html);
    }

    [Fact]
    public void EmployeeWiseHeadsListByOfficeSearchAndExport()
    {
        using var branch = SiteTests.SignIn("E005");
        branch.Get("/EmployeeWiseReImbursementHeads.aspx");
        // E005 signs in as a branch user and sees only their own heads. E001 then sees other
        // employees as well.
        Assert.All(branch.Rows("grdMasterView").Skip(1), r => Assert.Equal("E005 - SURESH RAO", r[1]));

        using var b = SiteTests.SignIn("E001");
        b.Get("/EmployeeWiseReImbursementHeads.aspx");
        Assert.Contains(b.Rows("grdMasterView"), r => r[1] == "E005 - SURESH RAO");
        b.Post("btnSearch", ("txtSearch", "MED"));
        var rows = b.Rows("grdMasterView").Skip(1).ToList();
        Assert.Contains(rows, r => r[1] == "E003 - PRIYA NAIR");
        // Every row found for MED shows the MEDICAL head with a limit of 15000.
        Assert.All(rows, r => Assert.Equal(["MED", "MEDICAL", "15000"], r.Skip(2)));
        b.PostBack("lnkExport");
        Assert.Contains("<td>MEDICAL</td>", b.Html);

        // The page is loaded again after the export so that the search posts from a fresh form.
        b.Get("/EmployeeWiseReImbursementHeads.aspx");
        b.Post("btnSearch", ("txtSearch", "LODGE"));
        // LODGE matches exactly one row: E001's LODGING head with a limit of 3000.
        Assert.Equal(["E001 - ANIL KUMAR", "LODGE", "LODGING", "3000"], b.Rows("grdMasterView").Skip(1).Single().Skip(1));
        b.PostBack("lnkExport");
        Assert.Contains("<td>LODGING</td>", b.Html);
        Assert.DoesNotContain("__VIEWSTATE", b.Html);
    }
}
