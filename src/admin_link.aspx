<%@ Page language="c#" Codebehind="admin_link.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_link" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>友情链接</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4" width="700">
		<tr><td class="tm">友情链接</td></tr>
		<tr><td>
			<asp:DataGrid id="SelbeNix_Link" runat="server" Width="100%" AutoGenerateColumns="False" DataKeyField="l_id" AllowPaging="True" PageSize="20" CellPadding="3">
				<HeaderStyle CssClass="tm"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="l_id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="l_title" HeaderText="网站名称"></asp:BoundColumn>
					<asp:BoundColumn DataField="l_pic" HeaderText="图片地址"></asp:BoundColumn>
					<asp:BoundColumn DataField="l_url" HeaderText="网址" ReadOnly="True"></asp:BoundColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete" HeaderText="删除" CausesValidation="False"></asp:ButtonColumn>
					<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="编辑" CausesValidation="False"></asp:EditCommandColumn>
				</Columns>
			</asp:DataGrid>
		</td></tr>
	</table>
	<br>
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">添加链接</td></tr>
		<tr>
			<td>网站名称：</td>
			<td>
				<asp:TextBox id="LinkTitle" runat="server" MaxLength="50"></asp:TextBox>
				<asp:RequiredFieldValidator id="required1" runat="server" ControlToValidate="LinkTitle" ErrorMessage="请输入网站名称" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr>
			<td>图片地址：</td>
			<td>
				<asp:TextBox id="LinkPic" runat="server" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="required2" runat="server" ControlToValidate="LinkPic" ErrorMessage="请输入图片地址" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr>
			<td>网址：</td>
			<td>
				<asp:TextBox id="LinkName" runat="server" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="required3" runat="server" ControlToValidate="LinkName" ErrorMessage="请输入网址" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr><td colspan="2" align="center"><asp:Button id="addSumit" runat="server" Text="添加"></asp:Button></td></tr>
	</table>
</form>
</body>
</html>
