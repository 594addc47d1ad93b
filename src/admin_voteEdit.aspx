<%@ Page language="c#" Codebehind="admin_voteEdit.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_voteEdit" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>修改调查</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">修改调查　<a href="admin_vote.aspx">调查管理</a></td></tr>
		<tr>
			<td>调查标题：</td>
			<td>
				<asp:TextBox id="SelbeNix_Title" runat="server" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="required1" runat="server" ControlToValidate="SelbeNix_Title" ErrorMessage="请输入调查标题" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr>
			<td valign="top">调查选项：<br>(每行一项)</td>
			<td>
				<asp:TextBox id="LbNew_Vote" runat="server" TextMode="MultiLine" Rows="8" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="CheckBody" runat="server" ControlToValidate="LbNew_Vote" ErrorMessage="请输入调查选项" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr><td>首页显示：</td><td><asp:CheckBox id="Is_Index" runat="server" Text="是"></asp:CheckBox></td></tr>
		<tr><td colspan="2" align="center"><asp:Button id="Submit" runat="server" Text="保存"></asp:Button></td></tr>
	</table>
</form>
</body>
</html>
