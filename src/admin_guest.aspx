<%@ Page language="c#" Codebehind="admin_guest.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_guest" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>留言管理</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4" width="700">
		<tr><td class="tm">留言管理</td></tr>
		<tr><td>
			<asp:DataGrid id="SelbeNix_Article" runat="server" Width="100%" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True" PageSize="15" CellPadding="3">
				<HeaderStyle CssClass="tm"></HeaderStyle>
				<PagerStyle Visible="False"></PagerStyle>
				<Columns>
					<asp:TemplateColumn HeaderText="标题">
						<ItemTemplate><%# SelbeNix_Edit(DataBinder.Eval(Container.DataItem, "title"), DataBinder.Eval(Container.DataItem, "id")) %></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="name" HeaderText="留言人"></asp:BoundColumn>
					<asp:BoundColumn DataField="addtime" HeaderText="留言时间"></asp:BoundColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete" HeaderText="删除"></asp:ButtonColumn>
					<asp:TemplateColumn HeaderText="回复">
						<ItemTemplate><%# Link(DataBinder.Eval(Container.DataItem, "id")) %></ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
		</td></tr>
		<tr><td align="right">
			<asp:Label id="CurrentPage" runat="server"></asp:Label><asp:Label id="CurrentIndex1" runat="server"></asp:Label><asp:Label id="PageCount1" runat="server"></asp:Label>
			<asp:LinkButton id="b1" runat="server" CommandArgument="first" OnClick="PageButtonClick">首页</asp:LinkButton>
			<asp:LinkButton id="b2" runat="server" CommandArgument="prev" OnClick="PageButtonClick">上一页</asp:LinkButton>
			<asp:LinkButton id="b3" runat="server" CommandArgument="next" OnClick="PageButtonClick">下一页</asp:LinkButton>
			<asp:LinkButton id="b4" runat="server" CommandArgument="last" OnClick="PageButtonClick">尾页</asp:LinkButton>
			转到<asp:DropDownList id="Lb_jp" runat="server" AutoPostBack="True"></asp:DropDownList>页
		</td></tr>
	</table>
</form>
</body>
</html>
