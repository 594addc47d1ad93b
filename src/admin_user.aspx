<%@ Page language="c#" Codebehind="admin_user.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_user" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>用户管理</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4" width="700">
		<tr><td class="tm">用户管理　<a href="admin_useradd.aspx">添加用户</a></td></tr>
		<tr><td>
			用户名：<asp:TextBox id="keyword" runat="server"></asp:TextBox>
			<asp:Button id="Submit" runat="server" Text="搜索"></asp:Button>
			<asp:RequiredFieldValidator id="required1" runat="server" ControlToValidate="keyword" ErrorMessage="请输入用户名" Display="Dynamic"></asp:RequiredFieldValidator>
		</td></tr>
		<tr><td>
			<asp:DataGrid id="SelbeNix_User" runat="server" Width="100%" AutoGenerateColumns="False" DataKeyField="A_Id" AllowPaging="True" PageSize="15" CellPadding="3">
				<HeaderStyle CssClass="tm"></HeaderStyle>
				<PagerStyle Visible="False"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="A_Id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="A_Name" HeaderText="用户名"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="密码">
						<ItemTemplate>******</ItemTemplate>
						<EditItemTemplate><asp:TextBox id="Lb_PassWord" runat="server" TextMode="Password" Columns="12"></asp:TextBox></EditItemTemplate>
					</asp:TemplateColumn>
					<asp:TemplateColumn HeaderText="等级">
						<ItemTemplate><%# Lb_ChageName(DataBinder.Eval(Container.DataItem, "A_Grade")) %></ItemTemplate>
						<EditItemTemplate>
							<asp:DropDownList id="SelbeNix_Grade" runat="server">
								<asp:ListItem Value="1">输入员</asp:ListItem>
								<asp:ListItem Value="2">审核员</asp:ListItem>
								<asp:ListItem Value="3">管理员</asp:ListItem>
							</asp:DropDownList>
						</EditItemTemplate>
					</asp:TemplateColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete" HeaderText="删除" CausesValidation="False"></asp:ButtonColumn>
					<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="编辑" CausesValidation="False"></asp:EditCommandColumn>
				</Columns>
			</asp:DataGrid>
		</td></tr>
		<tr><td align="right">
			<asp:Label id="CurrentPage" runat="server"></asp:Label><asp:Label id="CurrentIndex1" runat="server"></asp:Label><asp:Label id="PageCount1" runat="server"></asp:Label>
			<asp:LinkButton id="b1" runat="server" CommandArgument="first" OnClick="PageButtonClick" CausesValidation="False">首页</asp:LinkButton>
			<asp:LinkButton id="b2" runat="server" CommandArgument="prev" OnClick="PageButtonClick" CausesValidation="False">上一页</asp:LinkButton>
			<asp:LinkButton id="b3" runat="server" CommandArgument="next" OnClick="PageButtonClick" CausesValidation="False">下一页</asp:LinkButton>
			<asp:LinkButton id="b4" runat="server" CommandArgument="last" OnClick="PageButtonClick" CausesValidation="False">尾页</asp:LinkButton>
			转到<asp:DropDownList id="Lb_jp" runat="server" AutoPostBack="True"></asp:DropDownList>页
		</td></tr>
	</table>
</form>
</body>
</html>
