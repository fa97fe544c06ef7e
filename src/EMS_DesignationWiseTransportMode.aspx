<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_DesignationWiseTransportMode.aspx.cs" Inherits="EMS_DesignationWiseTransportMode" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Designation Wise Transport Mode</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Designation <asp:TextBox ID="txtDesignationName" runat="server" MaxLength="100" />
            <input type="button" id="htmlProcess" runat="server" value="Process" onclick="document.getElementById('btnProcess').click();" />
            <asp:Button ID="btnProcess" runat="server" Text="Process" OnClick="btnProcess_Click" style="display:none" />
            <asp:Button ID="btnCancel2" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:GridView ID="grdTransportMode" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:TemplateField>
                        <HeaderTemplate><asp:CheckBox ID="chkSelectAllTransportMode" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllTransportMode_CheckedChanged" /></HeaderTemplate>
                        <ItemTemplate><asp:CheckBox ID="chkSelectTransportMode" runat="server"
                            Checked='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("IsActive") && (bool)Eval("IsActive") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Transport Mode"><ItemTemplate>
                        <asp:Label ID="lblTransportModeID" runat="server" Text='<%# Eval("TransportModeID") %>' style="display:none" />
                        <asp:Label ID="lblTransportModeName" runat="server" Text='<%# Eval("TransportModeName") %>' />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <div id="buttonGroup" runat="server">
                <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
                <input type="button" id="htmlUpdate" runat="server" value="Update" onclick="document.getElementById('btnUpdate').click();" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" style="display:none" />
            </div>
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
                        <asp:LinkButton ID="lnkUpdate" runat="server" Text="Edit" CommandArgument='<%# Eval("DesignationID") + "|" + Eval("Designation") %>' OnClick="lnkUpdate_Click" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
