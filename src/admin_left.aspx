<%@ Page language="c#" Codebehind="admin_left.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_left" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>管理菜单</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
	<base target="main">
</head>
<body>
<table width="100%" class="mframe" cellpadding="3">
	<tr><td class="tm">管理菜单</td></tr>
	<tr><td>欢迎你，<span id="LbVerName"><%= LbVerName %></span></td></tr>
	<tr><td><a href="main.aspx">后台首页</a></td></tr>
	<tr><td class="tt">新闻管理</td></tr>
	<tr><td><a href="admin_articleadd.aspx">添加新闻</a></td></tr>
<% if (grade >= 2) { %>
	<tr><td><a href="admin_article.aspx">管理新闻</a></td></tr>
	<tr><td><a href="admin_checknews.aspx">审核新闻</a></td></tr>
<% } %>
	<tr><td><a href="admin_gethtml.aspx">生成静态页</a></td></tr>
	<tr><td><a href="admin_guest.aspx">留言管理</a></td></tr>
<% if (grade >= 3) { %>
	<tr><td class="tt">系统管理</td></tr>
	<tr><td><a href="admin_class.aspx">类别管理</a></td></tr>
	<tr><td><a href="admin_classadd.aspx">添加类别</a></td></tr>
	<tr><td><a href="admin_link.aspx">友情链接</a></td></tr>
	<tr><td><a href="admin_setup.aspx">网站设置</a></td></tr>
	<tr><td><a href="admin_skins.aspx">风格管理</a></td></tr>
	<tr><td><a href="admin_user.aspx">用户管理</a></td></tr>
	<tr><td><a href="admin_useradd.aspx">添加用户</a></td></tr>
	<tr><td><a href="admin_vote.aspx">投票管理</a></td></tr>
	<tr><td><a href="admin_voteadd.aspx">添加投票</a></td></tr>
<% } %>
	<tr><td><a href="admin_loginout.aspx" target="_top">退出登录</a></td></tr>
</table>
</body>
</html>
