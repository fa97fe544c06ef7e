/*
 * Tests travelling vouchers. OpenDraft gives an employee's card, and AddLine uploads a bill with
 * each expense line. A saved voucher is then approved by the reporting person and then by finance,
 * each capped by the amount before it. OpenVoucher finds the voucher on each approval list by its
 * number, and the vouchers must drop off each list once approved.
 */
using System.Text.RegularExpressions;
using static Tests.SiteTests;

namespace Tests;

public class TravellingVoucherTests
{
    static readonly byte[] Png = [0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A];
    static readonly string Today = Day(0);

    /// <summary>
    /// Signs in as code, opens the voucher page with btnAddTravelling and confirms that employee
    /// through SiteTests.OpenCard.
    /// </summary>
    static Browser OpenDraft(string code) => OpenCard(code, "/EMS_TravellingVoucher.aspx", "btnAddTravelling");

    /// <summary>Adds a line; <paramref name="employee"/>, when given, is typed into the employee box too.</summary>
    static string AddLine(Browser b, string head, string amount, string end = null, string employee = null) =>
        b.Upload("btnADD", "FileUpload", "bill.png", Png, ("txtEmployeeName", employee ?? b.Value("txtEmployeeName")), ("txtExpenseHead", head), ("txtExpenseStartDate", Today),
            ("txtExpenseEndDate", end ?? Today), ("txtAmount", amount), ("txtRemarks", "Trip " + head));

    [Fact]
    public void VoucherIsNumberedThenApprovedWithinLimitsByReportingPersonAndFinance()
    {
        using var b = OpenDraft("E003");
        AddLine(b, "MED - MEDICAL", "1500");
        Assert.Equal("Record added successfully !", Message(b));
        // FUEL is typed as a bare code and is listed as "FUEL - FUEL", which Click uses to find
        // the row to delete.
        AddLine(b, "FUEL", "800");
        Assert.Equal(2, b.Rows("grdTransaction").Count - 1);
        Click(b, "grdTransaction", "lnkDelete", "FUEL - FUEL");
        Assert.Equal("Record deleted successfully !", Message(b));
        var line = b.Rows("grdTransaction").Skip(1).Single();
        Assert.Contains("MED - MEDICAL", line);
        Assert.Contains("E003 - PRIYA NAIR", line);
        b.Post("btnSave");
        var no = Regex.Match(Message(b), "EMS" + DateTime.Today.ToString("MMyy") + "HO\\d{4}").Value;
        Assert.NotEmpty(no);
        Assert.Contains(b.Rows("grdMasterView"), r => r.Contains(no));
        // Reopening with btnAddTravelling skips btnEmpChange, so the employee is typed into the
        // line. The grid then holds only the new FUEL line.
        b.PostBack("btnAddTravelling");
        AddLine(b, "FUEL", "800", employee: "E003");
        Assert.Contains("FUEL - FUEL", b.Rows("grdTransaction").Skip(1).Single());

        using var manager = SignIn("E002");
        OpenVoucher(manager, "/ApprovalTravellingVoucher.aspx", no);
        Assert.Equal("E003 - PRIYA NAIR", manager.Value("txtEmployeeName"));
        // The only line is 1500, so 1500.01 is refused and 1200 accepted.
        manager.Post("btnSave", ("txtApproveAmount", "1500.01"));
        Assert.Equal("Approve Amount cannaot be grater then Amount !", Message(manager));
        manager.Post("btnSave", ("txtApproveAmount", "1200"));
        Assert.Equal("SUCCESS", Message(manager));
        Assert.DoesNotContain(manager.Rows("grdMasterView"), r => r.Contains(no));

        using var finance = SignIn("E004");
        OpenVoucher(finance, "/EMS_FinanceApprovalTravellingVoucher.aspx", no);
        // Finance starts from the reporting person's 1200. 1300 is refused as above it, and 1000
        // is accepted.
        Assert.Equal("1200", finance.Value("txtApproveAmount"));
        finance.Post("btnSave", ("txtApproveAmount", "1300"));
        Assert.Equal("Approve Amount cannaot be grater then Reporting Approve Amount !", Message(finance));
        finance.Post("btnSave", ("txtApproveAmount", "1000"));
        Assert.Equal("SUCCESS", Message(finance));
        Assert.DoesNotContain(finance.Rows("grdMasterView"), r => r.Contains(no));
    }

    [Fact]
    public void ReportingAndFinanceListsPageThroughTwentyOneVouchers()
    {
        using var b = OpenDraft("E004");
        var numbers = SaveMany(b, 21, "btnAddTravelling", "E004", () => AddLine(b, "TEL", "100"));
        using var manager = SignIn("E001");
        // The reporting list is paged first. Each voucher is then approved at its full 100 so that
        // all of them reach the finance list, which is paged next.
        SecondPageDiffers(manager, "/ApprovalTravellingVoucher.aspx");
        foreach (var no in numbers)
        {
            OpenVoucher(manager, "/ApprovalTravellingVoucher.aspx", no);
            manager.Post("btnSave", ("txtApproveAmount", "100"));
        }
        using var finance = SignIn("E004");
        SecondPageDiffers(finance, "/EMS_FinanceApprovalTravellingVoucher.aspx");
    }

    [Fact]
    public void LineWithoutAttachmentOrWithEndBeforeStartIsRefused()
    {
        using var b = OpenDraft("E005");
        // A line with no file is refused before its dates are looked at.
        b.Post("btnADD", ("txtExpenseHead", "TEL"), ("txtExpenseStartDate", Today), ("txtExpenseEndDate", Today),
            ("txtAmount", "300"), ("txtRemarks", "Calls"));
        Assert.Equal("Please Upload Attachment Copy !", Message(b));
        // An end date of yesterday against a start of today is refused, and nothing is added, so
        // the grid stays empty.
        AddLine(b, "TEL", "300", Day(-1));
        Assert.Equal("Start Date must be greater then End Date !", Message(b));
        Assert.Empty(b.Rows("grdTransaction"));
    }
}
