<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_TravellingVoucher.aspx.cs" Inherits="EMS_TravellingVoucher" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Travelling Voucher</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Employee <asp:TextBox ID="txtEmployeeName" runat="server" />
            <asp:Button ID="btnEmpChange" runat="server" Text="OK" OnClick="btnEmpChange_Click" /><br />
            Expense Head <asp:TextBox ID="txtExpenseHead" runat="server" />
            Start Date <asp:TextBox ID="txtExpenseStartDate" runat="server" placeholder="dd/MM/yyyy" />
            End Date <asp:TextBox ID="txtExpenseEndDate" runat="server" placeholder="dd/MM/yyyy" />
            Amount <asp:TextBox ID="txtAmount" runat="server" /><br />
            Attachment <asp:FileUpload ID="FileUpload" runat="server" accept=".jpg,.jpeg,.png" />
            Remarks <asp:TextBox ID="txtRemarks" runat="server" MaxLength="500" />
            <input type="button" id="htmlAdd" runat="server" value="Add" onclick="document.getElementById('btnADD').click();" />
            <asp:Button ID="btnADD" runat="server" Text="Add" OnClick="btnADD_Click" style="display:none" />
            <asp:GridView ID="grdTransaction" runat="server" AutoGenerateColumns="true" OnRowCreated="grdTransaction_RowCreated"
                OnRowCommand="grdTransaction_RowCommand" OnRowDeleting="grdTransaction_RowDeleting" OnRowDeleted="grdTransaction_RowDeleted">
                <Columns>
                    <asp:TemplateField HeaderText="SL#"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Delete"><ItemTemplate>
                        <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="View" CommandArgument='<%# Eval("TravellingVoucherDetailID") %>' />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
        </div>
        <div id="cardList" runat="server">
            <asp:Button ID="btnAddTravelling" runat="server" Text="Add" OnClick="btnAddTravelling_Click" />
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
