<%@ Page language="c#" Codebehind="admin/admin_login.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin.admin_login" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>后台登录</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4" style="margin-top:80px">
		<tr><td colspan="2" class="tm">管理员登录</td></tr>
		<tr>
			<td>用户名：</td>
			<td>
				<asp:TextBox id="userName" runat="server" MaxLength="20"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequriedField1" runat="server" ControlToValidate="userName" ErrorMessage="请输入用户名" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="Regular1" runat="server" ControlToValidate="userName" ValidationExpression="[^'\s]{1,20}" ErrorMessage="用户名不能含空格或单引号" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>密　码：</td>
			<td>
				<asp:TextBox id="passWord" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequriedField2" runat="server" ControlToValidate="passWord" ErrorMessage="请输入密码" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="Regular2" runat="server" ControlToValidate="passWord" ValidationExpression="\S{1,20}" ErrorMessage="密码不能含空格" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr><td colspan="2" align="center"><asp:Button id="Submit" runat="server" Text="登录"></asp:Button> <asp:Label id="Label1" runat="server"></asp:Label></td></tr>
	</table>
</form>
</body>
</html>
