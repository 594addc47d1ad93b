<%@ Page language="c#" Codebehind="vote.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.vote" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>网上调查</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" width="400" class="mframe" cellpadding="4">
		<tr><td class="tm">网上调查</td></tr>
		<tr><td id="votetitle"><%= LbVotetitle %></td></tr>
		<tr><td><asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder></td></tr>
		<tr><td align="center"><asp:Button id="Button1" runat="server" Text="投票"></asp:Button> <asp:Button id="Button2" runat="server" Text="查看结果"></asp:Button></td></tr>
	</table>
</form>
</body>
</html>
