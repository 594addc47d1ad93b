<%@ Page language="c#" Codebehind="admin_checknews.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_checknews" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>审核新闻</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<div class="tm">审核新闻</div>
	<div class="mframe">
		标题：<asp:TextBox id="keyword" runat="server"></asp:TextBox>
		<asp:Button id="Submit" runat="server" Text="搜索"></asp:Button>
		<asp:RequiredFieldValidator id="required1" runat="server" ControlToValidate="keyword" ErrorMessage="请输入关键字" Display="Dynamic"></asp:RequiredFieldValidator>
	</div>
	<asp:DataGrid id="SelbeNix_Check" runat="server" AutoGenerateColumns="False" DataKeyField="n_id" AllowPaging="True" PageSize="20" Width="100%" CssClass="mframe" CellPadding="3">
		<HeaderStyle CssClass="tt"></HeaderStyle>
		<PagerStyle Visible="False"></PagerStyle>
		<Columns>
			<asp:TemplateColumn HeaderText="标题">
				<ItemTemplate><%# SelbeNix_Edit(DataBinder.Eval(Container.DataItem, "n_title"), DataBinder.Eval(Container.DataItem, "n_id")) %></ItemTemplate>
			</asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="类别">
				<ItemTemplate><%# SelbeNix_Class(DataBinder.Eval(Container.DataItem, "n_cid")) %></ItemTemplate>
			</asp:TemplateColumn>
			<asp:BoundColumn DataField="n_publisher" HeaderText="发布人"></asp:BoundColumn>
			<asp:ButtonColumn Text="通过" HeaderText="审核" CommandName="pass" CausesValidation="False"></asp:ButtonColumn>
			<asp:ButtonColumn Text="删除" HeaderText="删除" CommandName="Delete" CausesValidation="False"></asp:ButtonColumn>
		</Columns>
	</asp:DataGrid>
	<div class="mframe">
		<asp:Label id="CurrentPage" runat="server"></asp:Label>
		<asp:LinkButton id="b1" runat="server" CommandArgument="first" OnClick="PageButtonClick" CausesValidation="False">首页</asp:LinkButton>
		<asp:LinkButton id="b2" runat="server" CommandArgument="prev" OnClick="PageButtonClick" CausesValidation="False">上一页</asp:LinkButton>
		<asp:LinkButton id="b3" runat="server" CommandArgument="next" OnClick="PageButtonClick" CausesValidation="False">下一页</asp:LinkButton>
		<asp:LinkButton id="b4" runat="server" CommandArgument="last" OnClick="PageButtonClick" CausesValidation="False">尾页</asp:LinkButton>
		转到第<asp:DropDownList id="Lb_jp" runat="server" AutoPostBack="True"></asp:DropDownList>页
	</div>
</form>
</body>
</html>
