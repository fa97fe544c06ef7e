/*
 * Tests reimbursement claims against a head's eligible amount. AddMedicalClaim signs in, opens the
 * claim card and picks the MED head, which fills in the eligible amount and the annual balance.
 * Bill supplies a 1000 bill with the given claim amount. Saves are checked for success, for the
 * listing, for the bill link and for the balance going down.
 */
namespace Tests;

public class ReImbursementClaimTests
{
    static readonly byte[] Png = [0x89, 0x50, 0x4E, 0x47];

    static Browser AddMedicalClaim(string code)
    {
        var b = SiteTests.SignIn(code);
        b.Get("/EMS_ReImbursementClaim.aspx");
        b.Post("btnAdd");
        b.PostBack("txtHeadName", ("txtHeadName", "MED - MEDICAL"));
        return b;
    }

    static (string, string)[] Bill(string claim) =>
        [("txtBillNo", "INV-7"), ("txtBillDate", SiteTests.Day(0)), ("txtBillAmount", "1000"), ("txtClaimAmount", claim)];

    [Fact]
    public void AClaimIsSavedListedAndLowersTheBalance()
    {
        using var b = AddMedicalClaim("E002");
        Assert.Equal("15000", b.Value("txtEligibleAmount"));
        var balance = decimal.Parse(b.Value("txtBalanceAmtAnnual"));
        b.Upload("btnSave", "fuBill", "bill.png", Png, [.. Bill("750"), ("txtRemarks", "eye test")]);
        Assert.Equal("SUCCESS", SiteTests.Message(b));
        Assert.Contains(b.Rows("grdMasterView"), r => r[2] == "E002 - RAVI SHARMA" && r[5] == "MEDICAL" && r[10] == "750" && r[11] == "EYE TEST");
        // Following the first bill link must open a window on a Bills path that ends in bill.png.
        b.PostBack(b.PostBackTargets("lbtnFilePath")[0]);
        Assert.Matches("window.open\\('http://[^']*/Bills/[^']*bill.png'", b.Html);
        b.Post("btnAdd");
        Assert.Equal(balance - 750, decimal.Parse(b.Value("txtBalanceAmtAnnual")));
    }

    [Fact]
    public void SaveRefusesAClaimAboveTheBillAndAMissingScan()
    {
        using var b = AddMedicalClaim("E003");
        // The refusals are reached in turn. 1200 is above the 1000 bill, and 800 with no upload
        // lacks the scan. 0 fails the amount check, and 16000 is above the 15000 eligible limit.
        b.Upload("btnSave", "fuBill", "bill.png", Png, Bill("1200"));
        Assert.Equal("Claim Amount must less than Bill Amount !", SiteTests.Message(b));
        b.Post("btnSave", Bill("800"));
        Assert.Equal("Please Upload Bill Scan Copy !", SiteTests.Message(b));
        b.Upload("btnSave", "fuBill", "bill.png", Png, Bill("0"));
        Assert.Equal("Please Check Claim Amount !", SiteTests.Message(b));
        // The expected message shows that the later txtBillAmount of 20000 is the one checked.
        // 16000 therefore passes the bill check and fails only against the eligible amount.
        b.Upload("btnSave", "fuBill", "bill.png", Png, [.. Bill("16000"), ("txtBillAmount", "20000")]);
        Assert.Equal("Claim Amount must less than Eligible Amount !", SiteTests.Message(b));
    }
}
