<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_ConveyanceVoucher_Old.aspx.cs" Inherits="EMS_ConveyanceVoucher_Old" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Conveyance Voucher (Old)</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            <div id="divEmployeeName" runat="server">Employee <asp:TextBox ID="txtEmployeeName" runat="server" /></div>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        </div>
    </form>
</body>
</html>
