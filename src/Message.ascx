<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Message.ascx.cs" Inherits="Message" %>
<div id="divMessage" runat="server" class="message"><asp:Literal ID="litMessage" runat="server" /></div>
