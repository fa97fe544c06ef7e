<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_FinanceEmployee.aspx.cs" Inherits="EMS_FinanceEmployee" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Finance Employee</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Employee (CODE - NAME) <asp:TextBox ID="txtEmployeeName" runat="server" AutoPostBack="true" OnTextChanged="txtEmployeeName_TextChanged" /><br />
            Email ID <asp:TextBox ID="txtEmailID" runat="server" MaxLength="100" /><br />
            Mobile <asp:TextBox ID="txtMobile" runat="server" MaxLength="20" />
            <div id="trActive" runat="server">Active <asp:CheckBox ID="chkIsActive" runat="server" /></div>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <input type="button" id="htmlUpdate" runat="server" value="Update" onclick="document.getElementById('btnUpdate').click();" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
            <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" style="display:none" />
        </div>
        <div id="cardList" runat="server">
            <button id="btnAdd" runat="server" type="button" onserverclick="btnAdd_Click">Add</button>
            Search <asp:TextBox ID="txtSearch" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <button id="lnkExport" runat="server" type="button" onserverclick="lnkExport_Click">Export</button>
            <asp:Panel ID="divDetail" runat="server">
            <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="20"
                OnPageIndexChanging="grdMasterView_PageIndexChanging" OnRowCreated="grdMasterView_RowCreated" OnRowDeleting="grdMasterView_RowDeleting">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Edit"><ItemTemplate>
                        <asp:LinkButton ID="lnkUpdate" runat="server" Text="Edit" CommandArgument='<%# Eval("FinanceEmployeeID") %>' OnClick="lnkUpdate_Click" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            </asp:Panel>
        </div>
    </form>
</body>
</html>
