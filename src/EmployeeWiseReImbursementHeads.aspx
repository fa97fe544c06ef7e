<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EmployeeWiseReImbursementHeads.aspx.cs" Inherits="EMS_EmployeeWiseReImbursementHeads" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Employee Wise Re-Imbursement Heads</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader2" runat="server" /></h3>
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardList" runat="server">
            Search <asp:TextBox ID="txtSearch" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:LinkButton ID="lnkExport" runat="server" Text="Export" OnClick="lnkExport_Click" />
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
