<%@ Page language="c#" Codebehind="show.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.show" %>
<%@ Register TagPrefix="uc1" TagName="top2" Src="top2.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<base href="<%= ResolveUrl("~/") %>">
	<title><%= title %></title>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<uc1:top2 id="top21" runat="server"></uc1:top2>
	<table width="100%" cellspacing="4" cellpadding="0" border="0">
	<tr>
		<td valign="top">
			<div class="mframe">
				<div class="tt">当前位置：<a href="index.aspx">首页</a> &gt; <a id="classlink" href="<%= Lb_ClassId %>"><%= Lb_Class %></a></div>
				<h2 align="center" id="title"><%= title %></h2>
				<div align="center">作者：<%= writer %>　日期：<%= de %>　点击：<script language="javascript" src="Click.aspx?id=<%= aid %>"></script><noscript><%= hits %></noscript></div>
				<hr>
				<div id="content" style="table-layout:fixed;word-wrap:break-word;word-break:break-all"><%= content %></div>
				<hr>
				<div id="more"><%= news_more %></div>
			</div>
		</td>
		<td valign="top" width="200">
			<div class="mframe"><div class="tt">相关新闻</div><div id="related"><% list_related(); %></div></div>
			<div class="mframe"><div class="tt">热点新闻</div><div id="hot"><% list_hot(); %></div></div>
		</td>
	</tr>
	</table>
	<div align="center" class="mframe"><asp:Label id="Label1" runat="server"></asp:Label></div>
</form>
</body>
</html>
