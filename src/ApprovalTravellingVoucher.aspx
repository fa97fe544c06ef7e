<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ApprovalTravellingVoucher.aspx.cs" Inherits="EMS_ApprovalTravellingVoucher" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Approval Travelling Voucher</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Employee <asp:TextBox ID="txtEmployeeName" runat="server" />
            <asp:GridView ID="grdTransaction" runat="server" AutoGenerateColumns="false" OnRowCreated="grdTransaction_RowCreated">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %>
                        <asp:Label ID="lblTravellingVoucherDetailID" runat="server" Text='<%# Eval("TravellingVoucherDetailID") %>' style="display:none" />
                    </ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Expense Head" HeaderText="Expense Head" />
                    <asp:BoundField DataField="Start Date" HeaderText="Start Date" />
                    <asp:BoundField DataField="End Date" HeaderText="End Date" />
                    <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
                    <asp:TemplateField HeaderText="Amount"><ItemTemplate>
                        <asp:Label ID="lblAmount" runat="server" Text='<%# Eval("Amount") %>' />
                    </ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Approve Amount"><ItemTemplate>
                        <asp:TextBox ID="txtApproveAmount" runat="server" Text='<%# Eval("Amount") %>' />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
        </div>
        <div id="cardList" runat="server">
            Search <asp:TextBox ID="txtSearch" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="20"
                OnPageIndexChanging="grdMasterView_PageIndexChanging" OnRowCreated="grdMasterView_RowCreated">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Open"><ItemTemplate>
                        <asp:LinkButton ID="lnkUpdate" runat="server" Text="Open" CommandArgument='<%# Eval("TravellingVoucherSummaryID") %>' OnClick="lnkUpdate_Click" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
