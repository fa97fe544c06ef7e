/*
 * Drives the conveyance pages end to end through a Browser. Claim opens an employee's input card,
 * and lines are built from Line and Bill field lists and added with btnADD. btnSave numbers the
 * voucher, and OpenVoucher finds that number on the manager and finance approval pages, where each
 * approve amount is checked against the step before. Every test depends on the order of posts,
 * because each post acts on the page state that the previous one left.
 */
using System.Text.RegularExpressions;
using static Tests.SiteTests;

namespace Tests;

public class ConveyanceTests
{
    static readonly string Today = Day(0);
    static readonly byte[] Scan = [0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A];

    /// <summary>
    /// Goes through SiteTests.OpenCard, which signs in as code, loads the voucher page, posts back
    /// btnAddConveyance and confirms the same employee with btnEmpChange, so the card is ready for
    /// lines.
    /// </summary>
    static Browser Claim(string code) => OpenCard(code, "/EMS_ConveyanceVoucher.aspx", "btnAddConveyance");

    /// <summary>
    /// Builds the form fields for one line. The date defaults to today, and mode is typed either as
    /// a full entry such as "0002 - BIKE" or as a bare code such as "0001".
    /// </summary>
    static (string, string)[] Line(string mode, string km, string date = null) =>
        [("txtDate", date ?? Today), ("txtCity", "MUM"), ("txtFromPlace", "Andheri"), ("txtToPlace", "Worli"),
         ("txtPurposeOfVisit", "CLIENT VISIT"), ("txtTransportMode", mode), ("txtTotalKm", km)];

    static (string, string)[] Bill => [("txtBillNo", "B-17"), ("txtBillDate", Today), ("txtBillAmount", "60")];

    [Fact]
    public void VoucherIsClaimedNumberedAndApprovedByManagerAndFinance()
    {
        using var b = Claim("E003");
        // Choosing Office as the end point must first show the home-to-office distance as 0.00
        // before a distance is typed.
        b.PostBack("ddlEndPoint", ("ddlEndPoint", "Office"));
        Assert.Equal("0.00", b.Value("txtDistanceBetweenOfficeHome"));
        b.Post("btnADD", [.. Line("0002 - BIKE", "10"), ("txtDistanceBetweenOfficeHome", "4")]);
        Assert.Equal("Record added successfully !", Message(b));
        // Switching the mode to 0001 must bring up the fuBill upload, which the BUS line needs
        // before it can be added.
        b.Post("btnTransportModeChange", Line("0001", "12"));
        Assert.Contains("id=\"fuBill\"", b.Html);
        b.Upload("btnADD", "fuBill", "bill.png", Scan, Bill);
        var lines = b.Rows("grdTransaction").Skip(1).ToList();
        Assert.Equal(2, lines.Count);
        Assert.Contains(lines, r => r.Contains("BIKE") && r.Contains("18") && r.Contains("30"));
        Assert.Contains(lines, r => r.Contains("BUS") && r.Contains("60") && r.Contains("B-17"));

        // lines has the header row removed, so its index lines up with the lnkDelete targets,
        // which the data rows alone carry. This deletes the BIKE line and leaves only the BUS
        // line.
        b.PostBack(b.PostBackTargets("lnkDelete")[lines.FindIndex(r => r.Contains("BIKE"))]);
        Assert.Equal("Record deleted successfully !", Message(b));
        Assert.Single(b.Rows("grdTransaction").Skip(1));
        b.Post("btnSave");
        // Pulls the generated number out of the message: "EMS", the current month and two-digit
        // year, "HO" and four digits.
        var number = Regex.Match(Message(b), "EMS" + DateTime.Now.ToString("MMyy") + @"HO\d{4}").Value;
        Assert.Contains(number + " is generated successfully", Message(b));
        Assert.Contains(b.Rows("grdMasterView"), r => r.Contains(number));

        using var manager = SignIn("E002");
        OpenVoucher(manager, "/EMS_ApprovalConveyanceVoucher.aspx", number);
        Assert.Equal("E003 - PRIYA NAIR", manager.Value("txtEmployeeName"));
        // Only the BUS line of 60 is left. A manager amount of 61 is refused, 50 is accepted, and
        // finance is then held to that 50: 51 is refused and 45 accepted.
        manager.Post("btnSave", ("txtApproveAmount", "61"));
        Assert.Equal("Approve Amount cannaot be grater then User Claimed !", Message(manager));
        manager.Post("btnSave", ("txtApproveAmount", "50"));
        Assert.Equal("SUCCESS", Message(manager));
        // Once approved, the voucher must drop off this approver's list.
        Assert.DoesNotContain(manager.Rows("grdMasterView"), r => r.Contains(number));

        using var finance = SignIn("E004");
        OpenVoucher(finance, "/EMS_FinanceApprovalConveyanceVoucher.aspx", number);
        Assert.Equal("E003 - PRIYA NAIR", finance.Value("txtEmployeeName"));
        finance.Post("btnSave", ("txtApproveAmount", "51"));
        Assert.Equal("Approve Amount cannaot be grater then Reporting Approve Amount !", Message(finance));
        finance.Post("btnSave", ("txtApproveAmount", "45"));
        Assert.Equal("SUCCESS", Message(finance));
        Assert.DoesNotContain(finance.Rows("grdMasterView"), r => r.Contains(number));
    }

    [Fact]
    public void ClaimRefusesAFutureDateAMissingBillScanAndAScanThatIsNoImage()
    {
        using var b = Claim("E005");
        // Day(1) is tomorrow, so the line is refused before any other check runs.
        b.Post("btnADD", Line("0002", "5", Day(1)));
        Assert.Equal("Date can not be greater than today date !", Message(b));

        b.Post("btnTransportModeChange", Line("0001", "5"));
        // A mode that needs a bill gets no file here, so the missing-scan message comes first. The
        // .txt name on the next upload is refused even though the bytes are the same.
        b.Post("btnADD", Bill);
        Assert.Equal("Please Upload Bill Scan Copy !", Message(b));
        b.Upload("btnADD", "fuBill", "bill.txt", Scan, Bill);
        Assert.Equal("Ony JPG/JPEG/PNG allowed !", Message(b));
        Assert.Empty(b.Rows("grdTransaction"));
        Assert.DoesNotContain("id=\"htmlSave\"", b.Html);

        b.PostBack("ddlEndPoint", ("ddlEndPoint", "Office"));
        b.Post("btnADD", [.. Line("0002", "3"), ("txtDistanceBetweenOfficeHome", "4")]);
        Assert.Contains("id=\"htmlSave\"", b.Html);
        var line = b.Rows("grdTransaction").Skip(1).Single();
        // Takes the six cells after BIKE for 3 km with an office distance of 4: 3, 0, 3, 0, 0 and
        // 9.
        Assert.Equal(["3", "0", "3", "0", "0", "9"], line.Skip(line.IndexOf("BIKE") + 1).Take(6));
    }

    [Fact]
    public void FinanceListPagesThroughTwentyOneVouchers()
    {
        using var b = Claim("E004");
        // SaveMany adds, saves and reopens the card 21 times and returns 21 distinct numbers.
        var numbers = SaveMany(b, 21, "btnAddConveyance", "E004", () => b.Post("btnADD", Line("0002", "5")));
        using var manager = SignIn("E001");
        foreach (var number in numbers)
        {
            OpenVoucher(manager, "/EMS_ApprovalConveyanceVoucher.aspx", number);
            // Each voucher is approved at 15 by E001 so that all of them move on to the finance
            // list, which is then paged.
            manager.Post("btnSave", ("txtApproveAmount", "15"));
        }
        using var finance = SignIn("E004");
        SecondPageDiffers(finance, "/EMS_FinanceApprovalConveyanceVoucher.aspx");
    }

    [Fact]
    public void OldConveyancePageOpensItsInputCardAndSaveAndCancelClearIt()
    {
        using var b = SignIn("E005");
        b.Get("/EMS_ConveyanceVoucher_Old.aspx");
        // On the old page, both btnSave and btnCancel must leave txtEmployeeName empty.
        b.Post("btnSave", ("txtEmployeeName", "E005"));
        Assert.Equal("", b.Value("txtEmployeeName"));
        b.Post("btnCancel", ("txtEmployeeName", "E005"));
        Assert.Equal("", b.Value("txtEmployeeName"));
    }
}
