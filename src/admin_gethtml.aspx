<%@ Page language="c#" Codebehind="admin_gethtml.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_gethtml" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>生成静态页面</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">生成静态页面</td></tr>
		<tr><td>全部新闻：</td><td><asp:Button id="Button1" runat="server" Text="全部生成"></asp:Button></td></tr>
		<tr>
			<td>按类别：</td>
			<td><asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList> <asp:Button id="Button2" runat="server" Text="生成此类"></asp:Button></td>
		</tr>
		<tr><td colspan="2"><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
	</table>
</form>
</body>
</html>
