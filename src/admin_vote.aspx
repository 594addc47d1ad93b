<%@ Page language="c#" Codebehind="admin_vote.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_vote" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>调查管理</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4" width="600">
		<tr><td class="tm">调查管理　<a href="admin_voteadd.aspx">添加调查</a></td></tr>
		<tr><td>
			<asp:DataGrid id="SelbeNix_Vote" runat="server" Width="100%" AutoGenerateColumns="False" DataKeyField="v_id" AllowPaging="True" PageSize="20" CellPadding="3">
				<HeaderStyle CssClass="tm"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="v_title" HeaderText="调查标题"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="首页显示">
						<ItemTemplate><%# LbVote_IsIndex(DataBinder.Eval(Container.DataItem, "v_id")) %></ItemTemplate>
					</asp:TemplateColumn>
					<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="v_id" DataNavigateUrlFormatString="admin_voteEdit.aspx?vid={0}" HeaderText="编辑"></asp:HyperLinkColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete" HeaderText="删除"></asp:ButtonColumn>
				</Columns>
			</asp:DataGrid>
		</td></tr>
	</table>
</form>
</body>
</html>
