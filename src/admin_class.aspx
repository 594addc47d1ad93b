<%@ Page language="c#" Codebehind="admin_class.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_class" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>分类管理</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" class="mframe" cellpadding="4" width="600">
		<tr><td class="tm">分类管理　<a href="admin_classadd.aspx">添加分类</a></td></tr>
		<tr><td>
			<asp:DataGrid id="SelbeNix_Class" runat="server" Width="100%" AutoGenerateColumns="False" DataKeyField="C_Id" AllowPaging="True" PageSize="20" CellPadding="3">
				<HeaderStyle CssClass="tm"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="C_Id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="C_Name" HeaderText="分类名称"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="新闻数">
						<ItemTemplate><%# SelbeNix_Count(DataBinder.Eval(Container.DataItem, "C_Id")) %></ItemTemplate>
					</asp:TemplateColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete" HeaderText="删除" CausesValidation="False"></asp:ButtonColumn>
					<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="编辑" CausesValidation="False"></asp:EditCommandColumn>
				</Columns>
			</asp:DataGrid>
			<asp:Label id="myLabel" runat="server"></asp:Label>
		</td></tr>
	</table>
</form>
</body>
</html>
