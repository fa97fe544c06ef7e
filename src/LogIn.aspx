<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogIn.aspx.cs" Inherits="LogIn" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <h2>Expense Management</h2>
        <uc:Message ID="MessageBox" runat="server" Visible="false" />
        <div id="divSignIn" runat="server">
            Employee Code <asp:TextBox ID="txtEmployeeCode" runat="server" />
            <asp:Button ID="btnSignIn" runat="server" Text="Sign In" OnClick="btnSignIn_Click" />
        </div>
        <asp:Label ID="lblEmployee" runat="server" />
        <asp:Repeater ID="rptMenu" runat="server">
            <HeaderTemplate><ul></HeaderTemplate>
            <ItemTemplate><li><a href='<%# Eval("PageName") %>'><%# Eval("MenuName") %></a></li></ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
