<%@ Control Language="c#" AutoEventWireup="false" Codebehind="bottom.ascx.cs" Inherits="Selbenix.bottom" %>
<div align="center" class="mframe"><asp:Label id="Label1" runat="server"></asp:Label></div>
