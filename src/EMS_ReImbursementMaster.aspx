<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_ReImbursementMaster.aspx.cs" Inherits="EMS_ReImbursementMaster" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Re-Imbursement Master</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Head Code <asp:TextBox ID="txtHeadCode" runat="server" MaxLength="20" /><br />
            Head Name <asp:TextBox ID="txtHeadName" runat="server" MaxLength="100" />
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
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %>
                        <asp:LinkButton ID="lnkUpdate" runat="server" Text="Edit" CommandArgument='<%# Eval("HeadID") %>' OnClick="lnkUpdate_Click" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
