<%@ Page language="c#" Codebehind="display.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.display" ValidateRequest="false" %>
<%@ Register TagPrefix="uc1" TagName="top" Src="top.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title><%= title %></title>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<uc1:top id="top1" runat="server"></uc1:top>
	<div class="mframe"><% show(); %></div>
	<table align="center" width="600" class="mframe" cellpadding="4">
		<tr><td class="tm">发表回复（500字以内）</td></tr>
		<tr><td><asp:TextBox id="Textbox3" runat="server" TextMode="MultiLine" Rows="5" Columns="70"></asp:TextBox></td></tr>
		<tr><td align="center"><input id="Submit1" type="submit" value="回复" runat="server"> <a href="guest.aspx">返回留言板</a></td></tr>
	</table>
</form>
</body>
</html>
