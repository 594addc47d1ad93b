<%@ Control Language="c#" AutoEventWireup="false" Codebehind="top2.ascx.cs" Inherits="Selbenix.top2" %>
<link rel="stylesheet" type="text/css" href="<%= Style_css %>">
<table width="100%" cellspacing="0" cellpadding="0" border="0">
	<tr>
		<td><img src="<%= Lb_logo %>" alt="logo"></td>
		<td align="center"><img src="<%= Lb_banner %>" alt="banner"></td>
		<td align="right">
			<asp:DropDownList id="ddl_css" runat="server" AutoPostBack="True"></asp:DropDownList>
			<asp:Label id="CssTest" runat="server"></asp:Label>
		</td>
	</tr>
	<tr class="tm">
		<td colspan="3"><a href="index.aspx">首页</a>&nbsp;&nbsp;&nbsp;<% ViewClass(); %><a href="guest.aspx">留言板</a>&nbsp;&nbsp;&nbsp;<a href="reg.aspx">注册</a></td>
	</tr>
</table>
