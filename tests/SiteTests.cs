namespace Tests;

public class SiteTests
{
    /// <summary>Signs in by employee code on the stand-in sign-in page.</summary>
    public static Browser SignIn(string code)
    {
        var b = new Browser();
        b.Get("/LogIn.aspx");
        b.Post("btnSignIn", ("txtEmployeeCode", code));
        return b;
    }

    public static string Message(Browser b) => b.Text("MessageBox_divMessage");

    /// <summary>A date <paramref name="days"/> from today, typed as the pages take it.</summary>
    public static string Day(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy");

    /// <summary>Follows the link <paramref name="link"/> of the grid row that has a cell <paramref name="cell"/>.</summary>
    public static void Click(Browser b, string grid, string link, string cell) =>
        b.PostBack(b.PostBackTargets(link)[b.Rows(grid).FindIndex(r => r.Contains(cell)) - 1]);

    /// <summary>Signs in as <paramref name="code"/>, opens the input card of <paramref name="page"/> with
    /// <paramref name="add"/> and confirms that employee.</summary>
    public static Browser OpenCard(string code, string page, string add)
    {
        var b = SignIn(code);
        b.Get(page);
        b.PostBack(add);
        b.Post("btnEmpChange", ("txtEmployeeName", code));
        return b;
    }

    /// <summary>Opens, on an approval page, the voucher with this number.</summary>
    public static void OpenVoucher(Browser b, string page, string number)
    {
        b.Get(page);
        Click(b, "grdMasterView", "lnkUpdate", number);
    }

    [Fact]
    public void APageWithoutSessionGoesToSignIn()
    {
        using var b = new Browser();
        b.Get("/EMS_PurposeMaster.aspx");
        Assert.EndsWith("/LogIn.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public void PurposeMasterAddsSearchesEditsAndExports()
    {
        using var b = SignIn("E001");
        b.Get("/EMS_PurposeMaster.aspx");
        b.Post("btnAdd");
        b.Post("btnSave", ("txtPurpose", ""));
        Assert.Equal("Please Enter Purpose !", Message(b));
        b.Post("btnSave", ("txtPurpose", "Site survey"));
        Assert.Equal("Record added successfully !", Message(b));
        b.Post("btnAdd");
        b.Post("btnSave", ("txtPurpose", "Training"));
        var purposes = b.Rows("grdMasterView").Select(r => r[2]).ToList();
        Assert.Contains("SITE SURVEY", purposes);
        Assert.Contains("TRAINING", purposes);

        b.Post("btnSearch", ("txtSearch", "TRA"));
        var found = b.Rows("grdMasterView").Skip(1).ToList();
        Assert.Equal(["TRAINING", "Yes"], found.Single().Skip(2));

        b.PostBack(b.PostBackTargets("lnkUpdate").Single());
        Assert.Equal("TRAINING", b.Value("txtPurpose"));
        b.Post("btnUpdate", ("txtPurpose", "Training course"), ("chkIsActive", null));
        Assert.Equal("Record updated successfully !", Message(b));

        b.Post("btnSearch", ("txtSearch", ""));
        var rows = b.Rows("grdMasterView");
        Assert.Contains(rows, r => r[2] == "TRAINING COURSE" && r[3] == "No");
        b.PostBack("lnkExport");
        Assert.Contains("<td>TRAINING COURSE</td>", b.Html);
        Assert.Contains("<td>SITE SURVEY</td>", b.Html);
    }
}
