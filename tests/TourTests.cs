/*
 * Tests tour plans and the travel desk. Open gives an employee's tour card, and Tour holds the
 * route, dates, purpose and mode for a line. AddHotelLine sets the dates, ticks travel-desk help
 * and hotel booking, and then adds a line with a check-in date. SavePlan saves and returns the
 * number it reads from the message. The travel desk then finds a saved plan by that number and
 * stores ticket and hotel images against its first line.
 */
using System.Text.RegularExpressions;
using static Tests.SiteTests;

namespace Tests;

public class TourTests
{
    static readonly (string, string)[] Tour = [("txtFromCity", "MUM - MUMBAI"), ("txtToCity", "DEL"), ("txtFromDate", Day(0)),
        ("txtToDate", Day(2)), ("txtPurposeOfVisit", "CLIENT VISIT"), ("txtTransportMode", "0001 - BUS")];

    /// <summary>
    /// Signs in as code, opens the tour page with btnAddTour and confirms that employee, just as
    /// the conveyance tests open their card.
    /// </summary>
    static Browser Open(string code) => OpenCard(code, "/EMS_TourPlan.aspx", "btnAddTour");

    /// <summary>Adds a line with a hotel booking checked in <paramref name="checkIn"/> days from today.</summary>
    static void AddHotelLine(Browser b, int checkIn)
    {
        // btnToDateChange is posted first so that the plan's dates are set before the check-in
        // date is added.
        b.Post("btnToDateChange", Tour);
        b.PostBack("chkIsNeedTravelDeskHelp", ("chkIsNeedTravelDeskHelp", "on"));
        b.PostBack("chkIsTravelDeskHotelBooking", ("chkIsTravelDeskHotelBooking", "on"));
        b.Post("btnADD", [("txtTown", "DEL"), ("txtCheckInDate", Day(checkIn)), ("txtCheckInTime", "12:00"), ("txtCheckOutDate", Day(2))]);
    }

    static string SavePlan(Browser b)
    {
        b.Post("btnSave");
        var number = Regex.Match(Message(b), "Tour Plan Number: (EMST" + DateTime.Now.ToString("MMyy") + "\\w+\\d{4}) is generated").Groups[1].Value;
        Assert.Contains(b.Rows("grdMasterView"), r => r.Contains(number));
        return number;
    }

    [Fact]
    public void TourPlanAddsDeletesAndNumbersLines()
    {
        using var b = Open("E003");
        b.Post("btnToDateChange", Tour);
        // Day(0) to Day(2) counts both ends, so the total is 3 days.
        Assert.Contains("value=\"3\" name=\"txtTotalDays\"", b.Html);
        b.Post("btnADD", Tour);
        Assert.Equal("Record added successfully !", Message(b));

        b.PostBack("chkIsNeedTravelDeskHelp", [.. Tour, ("chkIsNeedTravelDeskHelp", "on")]);
        b.PostBack("chkIsTravelDeskTicketBooking", ("chkIsTravelDeskTicketBooking", "on"));
        // Asking for ticket booking with a time but no class is refused. The tick is then cleared
        // so that the hotel lines can be added.
        b.Post("btnADD", ("txtTime", "10:00"));
        Assert.Equal("Please Select Class !", Message(b));
        b.PostBack("chkIsTravelDeskTicketBooking", ("chkIsTravelDeskTicketBooking", null));

        // A check-in 5 days out falls outside Day(0) to Day(2), so the line is refused.
        AddHotelLine(b, 5);
        Assert.Equal("Check-In Date must be between From Date and To Date!", Message(b));
        b.Post("btnCheckOutDateChange", ("txtCheckInDate", Day(1)));
        // Check-in on Day(1) and check-out on Day(2) give 2 days, again counting both ends.
        Assert.Contains("value=\"2\" name=\"txtNoOfDays\"", b.Html);
        AddHotelLine(b, 1);
        Assert.Equal(2, b.Rows("grdTransaction").Count - 1);

        // The search starts at index 1 to skip the header. It finds the first line without DELHI,
        // and subtracting 1 maps that row to its lnkDelete target.
        b.PostBack(b.PostBackTargets("lnkDelete")[b.Rows("grdTransaction").FindIndex(1, r => !r.Contains("DELHI")) - 1]);
        Assert.Equal("Record deleted successfully !", Message(b));
        var line = b.Rows("grdTransaction").Skip(1).Single();
        // DEL was typed as the destination and is listed as "DEL - DELHI". The three days come
        // from Day(0) to Day(2).
        Assert.Equal(["E003 - PRIYA NAIR", "MUM - MUMBAI", "DEL - DELHI", Day(0), Day(2), "3"], line.Skip(2).Take(6));
        Assert.Contains("DELHI", line);
        var number = SavePlan(b);
        Assert.Matches("^EMST\\d{4}HO\\d{4}$", number);
        b.Post("btnSearch", ("txtSearch", "NO SUCH PLAN"));
        Assert.DoesNotContain(b.Rows("grdMasterView"), r => r.Contains(number));
    }

    [Fact]
    public void TravelDeskStoresTicketAndHotelImagesOfAPlan()
    {
        string number;
        // E005's browser is disposed once the plan is saved, and E002 works the travel desk
        // separately.
        using (var e = Open("E005")) { AddHotelLine(e, 1); number = SavePlan(e); }

        using var b = SignIn("E002");
        b.Get("/EMS_TravelDesk.aspx");
        b.Post("btnSearch", ("txtSearch", "NO SUCH PLAN"));
        Assert.DoesNotContain(b.Rows("grdMasterView"), r => r.Contains(number));
        b.Post("btnSearch", ("txtSearch", number));
        var row = b.Rows("grdMasterView").FindIndex(r => r.Contains(number));
        // Rows includes the header, so row - 1 picks the matching lnkUpdate target.
        b.PostBack(b.PostBackTargets("lnkUpdate")[row - 1]);
        Assert.Equal("E005 - SURESH RAO", b.Value("txtEmployeeName"));
        var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
        // The control name prefix for the first data row (ctl02) of grdTransaction.
        const string row1 = "grdTransaction$ctl02$";

        // The ticket file keeps a .png name but carries text bytes. Its refusal shows the page
        // checks file content, not only the name. The second upload sends the png bytes for both
        // files and succeeds.
        b.Upload("btnSave", [(row1 + "fuTicketBooking", "ticket.png", "not an image"u8.ToArray()), (row1 + "fuHotelBooking", "hotel.png", png)]);
        Assert.Equal("Ony JPG/JPEG/PNG allowed !", Message(b));
        b.Upload("btnSave", [(row1 + "fuTicketBooking", "ticket.png", png), (row1 + "fuHotelBooking", "hotel.png", png)]);
        Assert.Equal("SUCCESS", Message(b));
        Assert.Contains(b.Rows("grdMasterView"), r => r.Contains(number));
    }

    [Fact]
    public void TravelDeskListPagesThroughTwentyOnePlans()
    {
        using var b = Open("E004");
        // Each of the 21 saves first sets the dates and adds one Tour line, because a plan needs a
        // line before it can be saved.
        SaveMany(b, 21, "btnAddTour", "E004", () => { b.Post("btnToDateChange", Tour); b.Post("btnADD", Tour); });
        using var desk = SignIn("E001");
        SecondPageDiffers(desk, "/EMS_TravelDesk.aspx");
    }
}
