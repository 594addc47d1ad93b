<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.index" %>
<%@ Register TagPrefix="uc1" TagName="top" Src="top.ascx" %>
<%@ Register TagPrefix="uc1" TagName="bottom" Src="bottom.ascx" %>
<%@ Register TagPrefix="uc1" TagName="user" Src="user.ascx" %>
<%@ Register TagPrefix="uc1" TagName="lbvote" Src="lbvote.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>首页</title>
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
			<uc1:user id="user1" runat="server"></uc1:user>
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
			<div class="mframe"><div class="tt">公告</div><div id="board"><% list_board(); %></div></div>
			<uc1:lbvote id="lbvote2" runat="server"></uc1:lbvote>
			<div class="mframe"><div class="tt">最新留言</div><div id="guest"><% list_guest(); %></div></div>
		</td>
		<td valign="top">
			<div class="mframe"><div class="tt">图片新闻</div><table id="picnews"><% list_picNews(); %></table></div>
			<div class="mframe"><div class="tt">最新新闻</div><div id="news"><% list_news(); %></div></div>
			<% list_index(); %>
		</td>
		<td valign="top" width="200">
			<div class="mframe"><div class="tt">热点新闻</div><div id="hot"><% list_hot(); %></div></div>
			<div class="mframe"><div class="tt">推荐新闻</div><div id="commend"><% list_commend(); %></div></div>
		</td>
	</tr>
	</table>
	<div class="mframe"><div class="tt">友情链接</div><table id="links"><% list_link(); %></table></div>
	<uc1:bottom id="bottom1" runat="server"></uc1:bottom>
	<%= Lb_scriptCode %>
</form>
</body>
</html>
