<%@ Page language="c#" Codebehind="admin_setup.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_setup" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>网站设置</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">网站设置</td></tr>
		<tr>
			<td>网站名称：</td>
			<td>
				<asp:TextBox id="LbNew_Title" runat="server" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="required1" runat="server" ControlToValidate="LbNew_Title" ErrorMessage="请输入网站名称" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="regular1" runat="server" ControlToValidate="LbNew_Title" ValidationExpression=".{1,50}" ErrorMessage="网站名称不能超过50个字" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>网站地址：</td>
			<td>
				<asp:TextBox id="LbNew_Url" runat="server" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="required2" runat="server" ControlToValidate="LbNew_Url" ErrorMessage="请输入网站地址" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="regular2" runat="server" ControlToValidate="LbNew_Url" ValidationExpression="https?://\S+" ErrorMessage="网址须以 http:// 开头" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>网站Logo：</td>
			<td>
				<asp:TextBox id="LbNew_Logo" runat="server" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="required3" runat="server" ControlToValidate="LbNew_Logo" ErrorMessage="请输入Logo地址" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="regular3" runat="server" ControlToValidate="LbNew_Logo" ValidationExpression="\S+\.(gif|jpg|jpeg|png|svg)" ErrorMessage="Logo须是gif、jpg、png或svg图片" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>网站Banner：</td>
			<td>
				<asp:TextBox id="LbNew_Banner" runat="server" Columns="40"></asp:TextBox>
				<asp:RequiredFieldValidator id="required4" runat="server" ControlToValidate="LbNew_Banner" ErrorMessage="请输入Banner地址" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="regular4" runat="server" ControlToValidate="LbNew_Banner" ValidationExpression="\S+\.(gif|jpg|jpeg|png|svg)" ErrorMessage="Banner须是gif、jpg、png或svg图片" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>版权信息：</td>
			<td>
				<asp:TextBox id="LbNew_Copyright" runat="server" TextMode="MultiLine" Rows="3" Columns="50"></asp:TextBox>
				<asp:RequiredFieldValidator id="required5" runat="server" ControlToValidate="LbNew_Copyright" ErrorMessage="请输入版权信息" Display="Dynamic"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="regular5" runat="server" ControlToValidate="LbNew_Copyright" ValidationExpression="[\s\S]{1,500}" ErrorMessage="版权信息不能超过500个字" Display="Dynamic"></asp:RegularExpressionValidator>
			</td>
		</tr>
		<tr>
			<td>公告：</td>
			<td>
				<asp:TextBox id="LbNew_Board" runat="server" TextMode="MultiLine" Rows="6" Columns="50"></asp:TextBox>
				<asp:RequiredFieldValidator id="CheckBody" runat="server" ControlToValidate="LbNew_Board" ErrorMessage="请输入公告" Display="Dynamic"></asp:RequiredFieldValidator>
			</td>
		</tr>
		<tr><td colspan="2" align="center">
			<%-- 统计代码：代码既不读出也不保存这两项，故不显示 --%>
			<asp:TextBox id="SelbeNix_SciptName" runat="server" Visible="False"></asp:TextBox>
			<asp:RequiredFieldValidator id="CheckScriptName" runat="server" ControlToValidate="SelbeNix_SciptName" ErrorMessage="请输入统计名称" Display="Dynamic" Visible="False"></asp:RequiredFieldValidator>
			<asp:TextBox id="LbNew_Script" runat="server" TextMode="MultiLine" Visible="False"></asp:TextBox>
			<asp:RequiredFieldValidator id="CheckScript" runat="server" ControlToValidate="LbNew_Script" ErrorMessage="请输入统计代码" Display="Dynamic" Visible="False"></asp:RequiredFieldValidator>
			<asp:Button id="Submit" runat="server" Text="保存"></asp:Button>
		</td></tr>
	</table>
</form>
</body>
</html>
