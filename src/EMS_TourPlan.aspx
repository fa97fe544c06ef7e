<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_TourPlan.aspx.cs" Inherits="EMS_TourPlan" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Tour Plan</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Employee <asp:TextBox ID="txtEmployeeName" runat="server" onchange="document.getElementById('btnEmpChange').click();" />
            <asp:Button ID="btnEmpChange" runat="server" Text="Confirm" OnClick="btnEmpChange_Click" style="display:none" /><br />
            From City <asp:TextBox ID="txtFromCity" runat="server" />
            To City <asp:TextBox ID="txtToCity" runat="server" /><br />
            From Date <asp:TextBox ID="txtFromDate" runat="server" placeholder="dd/MM/yyyy" />
            To Date <asp:TextBox ID="txtToDate" runat="server" placeholder="dd/MM/yyyy" onchange="document.getElementById('btnToDateChange').click();" />
            <asp:Button ID="btnToDateChange" runat="server" Text="Days" OnClick="btnToDateChange_Click" style="display:none" />
            Total Days <asp:TextBox ID="txtTotalDays" runat="server" /><br />
            Purpose Of Visit <asp:TextBox ID="txtPurposeOfVisit" runat="server" />
            Transport Mode <asp:TextBox ID="txtTransportMode" runat="server" /><br />
            <asp:CheckBox ID="chkIsNeedTravelDeskHelp" runat="server" Text="Need Travel Desk Help" AutoPostBack="true" OnCheckedChanged="chkIsNeedTravelDeskHelp_CheckedChanged" />
            <div id="divTravelDesk" runat="server">
                <asp:CheckBox ID="chkIsTravelDeskTicketBooking" runat="server" Text="Ticket Booking" AutoPostBack="true" OnCheckedChanged="chkIsTravelDeskTicketBooking_CheckedChanged" />
                Time <asp:TextBox ID="txtTime" runat="server" placeholder="HH:mm" />
                Class <asp:DropDownList ID="ddlClass" runat="server">
                    <asp:ListItem>Select</asp:ListItem><asp:ListItem>SLEEPER</asp:ListItem><asp:ListItem>AC 3 TIER</asp:ListItem>
                    <asp:ListItem>AC 2 TIER</asp:ListItem><asp:ListItem>AC FIRST CLASS</asp:ListItem><asp:ListItem>ECONOMY</asp:ListItem><asp:ListItem>BUSINESS</asp:ListItem>
                </asp:DropDownList><br />
                <asp:CheckBox ID="chkIsTravelDeskHotelBooking" runat="server" Text="Hotel Booking" AutoPostBack="true" OnCheckedChanged="chkIsTravelDeskHotelBooking_CheckedChanged" />
                Town <asp:TextBox ID="txtTown" runat="server" />
                Check In Date <asp:TextBox ID="txtCheckInDate" runat="server" placeholder="dd/MM/yyyy" />
                Check In Time <asp:TextBox ID="txtCheckInTime" runat="server" placeholder="HH:mm" />
                Check Out Date <asp:TextBox ID="txtCheckOutDate" runat="server" placeholder="dd/MM/yyyy" onchange="document.getElementById('btnCheckOutDateChange').click();" />
                <asp:Button ID="btnCheckOutDateChange" runat="server" Text="Days" OnClick="btnCheckOutDateChange_Click" style="display:none" />
                No Of Days <asp:TextBox ID="txtNoOfDays" runat="server" />
            </div>
            <input type="button" id="htmlAdd" runat="server" value="Add" onclick="document.getElementById('btnADD').click();" />
            <asp:Button ID="btnADD" runat="server" Text="Add" OnClick="btnADD_Click" style="display:none" />
            <asp:GridView ID="grdTransaction" runat="server" AutoGenerateColumns="true" OnRowCreated="grdTransaction_RowCreated"
                OnRowCommand="grdTransaction_RowCommand" OnRowDeleting="grdTransaction_RowDeleting" OnRowDeleted="grdTransaction_RowDeleted">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Delete"><ItemTemplate>
                        <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="View" CommandArgument='<%# Eval("TourPlanDetailID") %>' />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
        </div>
        <div id="cardList" runat="server">
            <button type="button" id="btnAddTour" runat="server" onserverclick="btnAddTour_Click">Add Tour</button>
            Search <asp:TextBox ID="txtSearch" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="20"
                OnPageIndexChanging="grdMasterView_PageIndexChanging" OnRowCreated="grdMasterView_RowCreated">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
