<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.EMS_ApprovalConveyanceVoucher" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Approval Conveyance Voucher</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            <div id="divEmployeeName" runat="server">Employee <asp:TextBox ID="txtEmployeeName" runat="server" /></div>
            <asp:Panel ID="divDetail" runat="server">
                <asp:GridView ID="grdTransaction" runat="server" AutoGenerateColumns="true" OnRowCreated="grdTransaction_RowCreated">
                    <Columns>
                        <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %>
                            <asp:Label ID="lblConveyanceVoucherDetailID" runat="server" Visible="false" Text='<%# Eval("ConveyanceVoucherDetailID") %>' />
                        </ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="User Claimed"><ItemTemplate>
                            <asp:Label ID="lblUserClaimed" runat="server" Text='<%# Eval("UserClaimed") %>' />
                        </ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Approve Amount"><ItemTemplate>
                            <asp:TextBox ID="txtApproveAmount" runat="server" Text='<%# Eval("UserClaimed") %>' />
                        </ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:Panel>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        </div>
        <div id="cardList" runat="server">
            Search <asp:TextBox ID="txtSearch" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Panel ID="Panel1" runat="server">
                <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="20"
                    OnPageIndexChanging="grdMasterView_PageIndexChanging" OnRowCreated="grdMasterView_RowCreated">
                    <Columns>
                        <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Open"><ItemTemplate>
                            <asp:LinkButton ID="lnkUpdate" runat="server" Text="Open" CommandArgument='<%# Eval("ConveyanceVoucherSummaryID") %>' OnClick="lnkUpdate_Click" />
                        </ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:Panel>
        </div>
    </form>
</body>
</html>
