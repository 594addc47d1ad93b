<%@ Page language="c#" Codebehind="search.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.search" %>
<%@ Register TagPrefix="uc1" TagName="top" Src="top.ascx" %>
<%@ Register TagPrefix="uc1" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>新闻检索</title>
	<script language="javascript">
	function checkSearchEmpty() {
		if (document.getElementById('keyWord').value.replace(/\s/g, '') == '') {
			alert('请输入关键字');
			return false;
		}
		return true;
	}
	</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<uc1:top id="top1" runat="server"></uc1:top>
	<table width="100%" cellspacing="4" cellpadding="0" border="0">
	<tr>
		<td valign="top" width="200">
			<div class="mframe">
				<div class="tt">新闻检索</div>
				<asp:DropDownList id="ddl_className" runat="server">
					<asp:ListItem Value="0">标题</asp:ListItem>
					<asp:ListItem Value="1">内容</asp:ListItem>
				</asp:DropDownList>
				<asp:TextBox id="keyWord" runat="server" Columns="12"></asp:TextBox>
				<asp:Button id="Submit" runat="server" Text="搜索"></asp:Button>
			</div>
			<div class="mframe">
				<div class="tt">新闻分类</div>
				<table width="100%"><% leftViewClass(); %></table>
			</div>
		</td>
		<td valign="top">
			<div class="mframe">
				<div class="tt">检索结果</div>
				<asp:DataGrid id="ClassDataGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" ShowHeader="False" Width="100%" BorderWidth="0">
					<PagerStyle Visible="False"></PagerStyle>
					<Columns>
						<asp:TemplateColumn>
							<ItemTemplate>
								·<%# Link(DataBinder.Eval(Container.DataItem, "n_id")) %>（<%# DataBinder.Eval(Container.DataItem, "n_date") %>）<br>
								<%# Format(DataBinder.Eval(Container.DataItem, "n_content")) %>
								<a href="<%# Format2(DataBinder.Eval(Container.DataItem, "n_id")) %>" target="_blank">[详细]</a>
							</ItemTemplate>
						</asp:TemplateColumn>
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
		</td>
		<td valign="top" width="200">
			<div class="mframe"><div class="tt">热点新闻</div><div id="hot"><% list_hot(); %></div></div>
			<div class="mframe"><div class="tt">推荐新闻</div><div id="commend"><% list_commend(); %></div></div>
			<div class="mframe"><div class="tt">最新新闻</div><div id="news"><% list_news(); %></div></div>
		</td>
	</tr>
	</table>
	<uc1:bottom id="bottom1" runat="server"></uc1:bottom>
</form>
</body>
</html>
