<%@ Page language="c#" Codebehind="admin_reply.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_reply" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>回复留言</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<% show(); %>
	<br>
	<table align="center" class="mframe" cellpadding="4" width="600">
		<tr><td class="tm">管理员回复</td></tr>
		<tr><td>
			<asp:TextBox id="Textbox3" runat="server" TextMode="MultiLine" Rows="8" Columns="70"></asp:TextBox>
			<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="Textbox3" ErrorMessage="请输入回复内容" Display="Dynamic"></asp:RequiredFieldValidator>
		</td></tr>
		<tr><td align="center"><input id="Submit1" type="submit" value="回复" runat="server"></td></tr>
	</table>
</form>
</body>
</html>
