<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_ConveyanceVoucher.aspx.cs" Inherits="EMS_ConveyanceVoucher" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Conveyance Voucher</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Employee <asp:TextBox ID="txtEmployeeName" runat="server" />
            <asp:Button ID="btnEmpChange" runat="server" Text="OK" OnClick="btnEmpChange_Click" /><br />
            Start Point <asp:DropDownList ID="ddlStartPoint" runat="server"><asp:ListItem>Home</asp:ListItem><asp:ListItem>Office</asp:ListItem></asp:DropDownList>
            <%-- Mono's DropDownList never raises TextChanged: the handler is wired to SelectedIndexChanged --%>
            End Point <asp:DropDownList ID="ddlEndPoint" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEndPoint_TextChanged"><asp:ListItem>Home</asp:ListItem><asp:ListItem>Office</asp:ListItem></asp:DropDownList>
            Distance Between Office &amp; Home (Km) <asp:TextBox ID="txtDistanceBetweenOfficeHome" runat="server" /><br />
            Date <asp:TextBox ID="txtDate" runat="server" placeholder="dd/MM/yyyy" />
            City <asp:TextBox ID="txtCity" runat="server" />
            From Place <asp:TextBox ID="txtFromPlace" runat="server" />
            To Place <asp:TextBox ID="txtToPlace" runat="server" /><br />
            Purpose Of Visit <asp:TextBox ID="txtPurposeOfVisit" runat="server" />
            Transport Mode <asp:TextBox ID="txtTransportMode" runat="server" />
            <asp:Button ID="btnTransportModeChange" runat="server" Text="OK" OnClick="btnTransportModeChange_Click" />
            Total Km <asp:TextBox ID="txtTotalKm" runat="server" /><br />
            <div id="divDistance" runat="server">
                Less Km from Residence to Office <asp:TextBox ID="txtLessKmfromResiToOffice" runat="server" />
                Net Km Payable <asp:TextBox ID="txtNetKmPayable" runat="server" />
            </div>
            Rate Per Km <asp:TextBox ID="txtRateKm" runat="server" />
            Amount Claimed <asp:TextBox ID="txtAmountClaimed" runat="server" />
            User Claimed <asp:TextBox ID="txtUserClaimed" runat="server" /><br />
            <div id="divBill" runat="server">
                Bill No <asp:TextBox ID="txtBillNo" runat="server" />
                Bill Date <asp:TextBox ID="txtBillDate" runat="server" placeholder="dd/MM/yyyy" />
                Bill Amount <asp:TextBox ID="txtBillAmount" runat="server" />
                Bill Scan (JPG/PNG) <asp:FileUpload ID="fuBill" runat="server" />
            </div>
            Remarks <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /><br />
            <input type="button" id="htmlAdd" runat="server" value="Add" onclick="document.getElementById('btnADD').click();" />
            <asp:Button ID="btnADD" runat="server" Text="Add" OnClick="btnADD_Click" style="display:none" />
            <asp:GridView ID="grdTransaction" runat="server" AutoGenerateColumns="true" OnRowCreated="grdTransaction_RowCreated"
                OnRowCommand="grdTransaction_RowCommand" OnRowDeleting="grdTransaction_RowDeleting" OnRowDeleted="grdTransaction_RowDeleted">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <%-- lower-case "delete": Mono's GridView would read a "Delete" command's argument as a row index --%>
                    <asp:TemplateField HeaderText="Delete"><ItemTemplate>
                        <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="delete" CommandArgument='<%# Eval("ConveyanceVoucherDetailID") %>' />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        </div>
        <div id="cardList" runat="server">
            <asp:Button ID="btnAddConveyance" runat="server" Text="Add Conveyance" OnClick="btnAddConveyance_Click" />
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
