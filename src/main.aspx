<%@ Page language="c#" Codebehind="main.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.main" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>后台首页</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<table align="center" width="90%" class="mframe" cellpadding="4">
	<tr><td colspan="2" class="tm">欢迎 <%= LbUserName %>（<%= LbUserGrade == "3" ? "管理员" : LbUserGrade == "2" ? "审核员" : "录入员" %>）</td></tr>
	<tr><td width="40%">新闻总数：</td><td id="NewsCount"><%= NewsCount %></td></tr>
	<tr><td>图片新闻：</td><td id="NewsPicCount"><%= NewsPicCount %></td></tr>
	<tr><td>待审核新闻：</td><td id="NewsCheckCount"><%= NewsCheckCount %></td></tr>
	<tr><td>录入员：</td><td id="InputUserCount"><%= InputUserCount %></td></tr>
	<tr><td>审核员：</td><td id="CheckUserCount"><%= CheckUserCount %></td></tr>
	<tr><td>管理员：</td><td id="AdminUserCount"><%= AdminUserCount %></td></tr>
	<tr><td>我发布的新闻：</td><td id="UserNews"><%= UserNews %></td></tr>
</table>
</body>
</html>
