<%@ Page language="c#" Codebehind="admin_useradd.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_useradd" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>添加用户</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">添加用户　<a href="admin_user.aspx">用户管理</a></td></tr>
		<tr>
			<td>用户名：</td>
			<td>
				<asp:TextBox id="userName" runat="server" MaxLength="20"></asp:TextBox>
				<asp:RequiredFieldValidator id="Check_userName" runat="server" ControlToValidate="userName" ErrorMessage="请输入用户名" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr>
			<td>密　码：</td>
			<td>
				<asp:TextBox id="passWord" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
				<asp:RequiredFieldValidator id="Check_passWord" runat="server" ControlToValidate="passWord" ErrorMessage="请输入密码" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr>
			<td>确认密码：</td>
			<td>
				<asp:TextBox id="ConfirmPassWord" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
				<asp:CompareValidator id="comparePassWord" runat="server" ControlToValidate="ConfirmPassWord" ControlToCompare="passWord" ErrorMessage="两次输入的密码不一致" Display="Dynamic"></asp:CompareValidator>
			</td>
		</tr>
		<tr>
			<td>等　级：</td>
			<td>
				<asp:DropDownList id="ManagerGrade" runat="server">
					<asp:ListItem Value="1">输入员</asp:ListItem>
					<asp:ListItem Value="2">审核员</asp:ListItem>
					<asp:ListItem Value="3">管理员</asp:ListItem>
				</asp:DropDownList>
			</td>
		</tr>
		<tr><td colspan="2" align="center"><asp:Button id="Submit" runat="server" Text="添加"></asp:Button></td></tr>
	</table>
</form>
</body>
</html>
