<%@ Page language="c#" Codebehind="reg.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.reg" %>
<%@ Register TagPrefix="uc1" TagName="top" Src="top.ascx" %>
<%@ Register TagPrefix="uc1" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>会员注册</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<uc1:top id="top1" runat="server"></uc1:top>
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">会员注册</td></tr>
		<tr>
			<td>用户名：</td>
			<td>
				<asp:TextBox id="userName" runat="server" MaxLength="20"></asp:TextBox>
				<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="userName" ErrorMessage="请输入用户名" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="Regularexpressionvalidator2" runat="server" ControlToValidate="userName" ValidationExpression="[^'\s]{1,20}" ErrorMessage="用户名不能含空格或单引号" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>密　码：</td>
			<td>
				<asp:TextBox id="passWord" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
				<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="passWord" ErrorMessage="请输入密码" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="Regularexpressionvalidator4" runat="server" ControlToValidate="passWord" ValidationExpression="\S{1,20}" ErrorMessage="密码不能含空格" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>确认密码：</td>
			<td>
				<asp:TextBox id="ConfirmPassWord" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
				<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="ConfirmPassWord" ErrorMessage="请再输一次密码" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="Regularexpressionvalidator5" runat="server" ControlToValidate="ConfirmPassWord" ValidationExpression="\S{1,20}" ErrorMessage="密码不能含空格" Display="Dynamic"></asp:RegularExpressionValidator>
				<asp:CompareValidator id="Comparevalidator1" runat="server" ControlToValidate="ConfirmPassWord" ControlToCompare="passWord" ErrorMessage="两次输入的密码不一致" Display="Dynamic"></asp:CompareValidator>
			</td>
		</tr>
		<tr>
			<td>性　别：</td>
			<td>
				<asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
					<asp:ListItem Value="男" Selected="True">男</asp:ListItem>
					<asp:ListItem Value="女">女</asp:ListItem>
				</asp:RadioButtonList>
			</td>
		</tr>
		<tr>
			<td>Email：</td>
			<td>
				<asp:TextBox id="Textbox5" runat="server" MaxLength="50"></asp:TextBox>
				<asp:RequiredFieldValidator id="v6" runat="server" ControlToValidate="Textbox5" ErrorMessage="请输入Email" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="v7" runat="server" ControlToValidate="Textbox5" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Email格式不对" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr><td colspan="2" align="center"><asp:Button id="Submit" runat="server" Text="注册"></asp:Button></td></tr>
	</table>
	<uc1:bottom id="bottom1" runat="server"></uc1:bottom>
</form>
</body>
</html>
