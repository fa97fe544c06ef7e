<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMS_ReImbursementClaim.aspx.cs" Inherits="EMS_ReImbursementClaim" %>
<%@ Register Src="~/Message.ascx" TagName="Message" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Re-Imbursement Claim</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
        <a href="LogIn.aspx">Menu</a>
        <h3><asp:Label ID="lblheader" runat="server" /></h3>
        <asp:Label ID="lblheader2" runat="server" />
        <uc:Message ID="MessageBox" runat="server" />
        <div id="cardInput" runat="server">
            Employee <asp:TextBox ID="txtEmployeeName" runat="server" />
            Total Re-Imbursement (Annual) <asp:TextBox ID="txtTotalReImbursement" runat="server" ReadOnly="true" />
            Balance Amt (Annual) <asp:TextBox ID="txtBalanceAmtAnnual" runat="server" ReadOnly="true" /><br />
            Month <asp:DropDownList ID="ddlMonth" runat="server" />
            Year <asp:DropDownList ID="ddlYear" runat="server" /><br />
            Head <asp:TextBox ID="txtHeadName" runat="server" AutoPostBack="true" OnTextChanged="txtHeadName_TextChanged" />
            Eligible Amount <asp:TextBox ID="txtEligibleAmount" runat="server" ReadOnly="true" /><br />
            Bill No <asp:TextBox ID="txtBillNo" runat="server" MaxLength="50" />
            Bill Date (dd/MM/yyyy) <asp:TextBox ID="txtBillDate" runat="server" MaxLength="10" />
            Bill Amount <asp:TextBox ID="txtBillAmount" runat="server" />
            Claim Amount <asp:TextBox ID="txtClaimAmount" runat="server" /><br />
            Bill Scan (JPG/JPEG/PNG) <asp:FileUpload ID="fuBill" runat="server" />
            Remarks <asp:TextBox ID="txtRemarks" runat="server" MaxLength="200" /><br />
            <input type="button" id="htmlSave" runat="server" value="Save" onclick="document.getElementById('btnSave').click();" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" style="display:none" />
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
                    <asp:TemplateField HeaderText="Bill Scan"><ItemTemplate>
                        <asp:LinkButton ID="lbtnFilePath" runat="server" Text="View" CommandArgument='<%# Eval("Document Path") %>' OnClick="lbtnFilePath_Click" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
