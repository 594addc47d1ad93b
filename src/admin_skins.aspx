<%@ Page language="c#" Codebehind="admin_Skins.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_skins" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>风格管理</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">风格管理</td></tr>
		<tr><td>默认风格：</td><td><asp:RadioButtonList id="CssDef" runat="server" Enabled="False"></asp:RadioButtonList></td></tr>
		<tr><td>其它风格：</td><td><asp:RadioButtonList id="ChangeCss" runat="server" AutoPostBack="True"></asp:RadioButtonList></td></tr>
		<tr><td colspan="2" align="center"><asp:Button id="Chg_Css" runat="server" Text="设为默认风格"></asp:Button> <asp:Label id="Label1" runat="server"></asp:Label></td></tr>
	</table>
</form>
</body>
</html>
