<%@ Page language="c#" Codebehind="admin_classadd.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_classadd" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>添加分类</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">添加分类　<a href="admin_class.aspx">分类管理</a></td></tr>
		<tr>
			<td>分类名称：</td>
			<td>
				<asp:TextBox id="SelbeNix_ClassName" runat="server" MaxLength="50"></asp:TextBox>
				<asp:RequiredFieldValidator id="required1" runat="server" ControlToValidate="SelbeNix_ClassName" ErrorMessage="请输入分类名称" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr><td colspan="2" align="center"><asp:Button id="Submit" runat="server" Text="添加"></asp:Button></td></tr>
	</table>
</form>
</body>
</html>
