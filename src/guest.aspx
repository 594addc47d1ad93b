<%@ Page language="c#" Codebehind="guest.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.guest" %>
<%@ Register TagPrefix="uc1" TagName="top" Src="top.ascx" %>
<%@ Register TagPrefix="uc1" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>留言板</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<uc1:top id="top1" runat="server"></uc1:top>
	<div class="mframe">
		<div class="tt">留言板　<a href="add_message.aspx">[我要留言]</a></div>
		<asp:DataGrid id="SelbeNix_Article" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%">
			<PagerStyle Visible="False"></PagerStyle>
			<Columns>
				<asp:TemplateColumn HeaderText="标题">
					<ItemTemplate><%# SelbeNix_Edit(DataBinder.Eval(Container.DataItem, "title"), DataBinder.Eval(Container.DataItem, "id")) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:BoundColumn DataField="name" HeaderText="留言人"></asp:BoundColumn>
				<asp:TemplateColumn HeaderText="回复">
					<ItemTemplate><%# ReplyCount(DataBinder.Eval(Container.DataItem, "id")) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:BoundColumn DataField="addtime" HeaderText="时间"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<div align="center">
			<asp:Label id="CurrentPage" runat="server"></asp:Label>
			<asp:LinkButton id="b1" runat="server" CommandArgument="first" OnClick="PageButtonClick">首页</asp:LinkButton>
			<asp:LinkButton id="b2" runat="server" CommandArgument="prev" OnClick="PageButtonClick">上一页</asp:LinkButton>
			<asp:LinkButton id="b3" runat="server" CommandArgument="next" OnClick="PageButtonClick">下一页</asp:LinkButton>
			<asp:LinkButton id="b4" runat="server" CommandArgument="last" OnClick="PageButtonClick">尾页</asp:LinkButton>
			转到<asp:DropDownList id="Lb_jp" runat="server" AutoPostBack="True"></asp:DropDownList>页
		</div>
	</div>
	<uc1:bottom id="bottom1" runat="server"></uc1:bottom>
</form>
</body>
</html>
