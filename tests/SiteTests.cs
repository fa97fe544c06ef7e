using System.Text.RegularExpressions;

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

    /// <summary>Opens, on an approval page, the voucher with this number, found by the list's search.</summary>
    public static void OpenVoucher(Browser b, string page, string number)
    {
        b.Get(page);
        b.Post("btnSearch", ("txtSearch", "NO SUCH VOUCHER"));
        Assert.DoesNotContain(b.Rows("grdMasterView"), r => r.Contains(number));
        b.Post("btnSearch", ("txtSearch", number));
        Click(b, "grdMasterView", "lnkUpdate", number);
    }

    /// <summary>On an open input card, <paramref name="count"/> times: adds a line, saves, and opens the card for
    /// <paramref name="code"/> again with <paramref name="add"/>. Returns the numbers the saves generated.</summary>
    public static List<string> SaveMany(Browser b, int count, string add, string code, Action addLine)
    {
        var numbers = new List<string>();
        for (var i = 0; i < count; i++)
        {
            addLine();
            b.Post("btnSave");
            numbers.Add(Regex.Match(Message(b), @"EMST?\d{4}HO\d{4}").Value);
            b.PostBack(add);
            b.Post("btnEmpChange", ("txtEmployeeName", code));
        }
        Assert.Equal(count, numbers.Distinct().Count(n => n != ""));
        return numbers;
    }

    /// <summary>Opens <paramref name="page"/> and follows its list's pager to page 2, which must list other numbers.</summary>
    public static void SecondPageDiffers(Browser b, string page)
    {
        b.Get(page);
        var first = Numbers(b);
        b.PostBack("grdMasterView", ("__EVENTARGUMENT", "Page$2"));
        Assert.NotEmpty(Numbers(b));
        Assert.Empty(first.Intersect(Numbers(b)));
    }

    static List<string> Numbers(Browser b) => b.Rows("grdMasterView").SelectMany(r => r).Where(c => c.StartsWith("EMS")).ToList();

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
