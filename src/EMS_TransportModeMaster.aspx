<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_TransportModeMaster.aspx.cs" Inherits="EMS_TransportModeMaster" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Transport Mode Master</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Code <asp:TextBox ID="txtTransportModeCode" runat="server" /><br />
            Name <asp:TextBox ID="txtTransportModeName" runat="server" MaxLength="100" /><br />
            Type <asp:DropDownList ID="ddlTransportType" runat="server">
                <asp:ListItem Value="PUBLIC">PUBLIC</asp:ListItem>
                <asp:ListItem Value="PRIVATE">PRIVATE</asp:ListItem>
            </asp:DropDownList><br />
            Rate Per Km <asp:TextBox ID="txtRatePerKm" runat="server" /><br />
            With Effective From (dd/MM/yyyy) <asp:TextBox ID="txtWithEffectiveFrom" runat="server" /><br />
            Bill Required <asp:CheckBox ID="chkIsBillRequired" runat="server" />
            <div id="trActive" runat="server">Active <asp:CheckBox ID="chkIsActive" runat="server" /></div>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <input type="button" id="htmlUpdate" runat="server" value="Update" onclick="document.getElementById('btnUpdate').click();" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
            <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" style="display:none" />
        </div>
        <div id="cardList" runat="server">
            <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
            Search <asp:TextBox ID="txtSearch" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:LinkButton ID="lnkExport" runat="server" Text="Export" OnClick="lnkExport_Click" />
            <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="20"
                OnPageIndexChanging="grdMasterView_PageIndexChanging" OnRowCreated="grdMasterView_RowCreated">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Edit"><ItemTemplate>
                        <asp:LinkButton ID="lnkUpdate" runat="server" Text="Edit" CommandArgument='<%# Eval("TransportModeID") %>' OnClick="lnkUpdate_Click" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
