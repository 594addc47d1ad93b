<%@ Control Language="c#" AutoEventWireup="false" Codebehind="user.ascx.cs" Inherits="Selbenix.user" %>
<script language="javascript">
function checkLoginEmpty() {
	if (document.getElementById('<%= username.ClientID %>').value == '' || document.getElementById('<%= password.ClientID %>').value == '') {
		alert('请输入用户名和密码');
		return false;
	}
	return true;
}
</script>
<div class="mframe">
	<div class="tt">会员登录</div>
	<% if (LbUserName == null) { %>
	用户名：<input id="username" type="text" size="12" runat="server"><br>
	密　码：<input id="password" type="password" size="12" runat="server"><br>
	<asp:DropDownList id="LoginTime" runat="server">
		<asp:ListItem Value="1">不保存</asp:ListItem>
		<asp:ListItem Value="2">永久保存</asp:ListItem>
	</asp:DropDownList>
	<input id="Submit1" type="submit" value="登录" runat="server">
	<a href="reg.aspx">注册</a>
	<% } else { %>
	欢迎你，<span id="LbUserName"><%= LbUserName %></span>
	<input id="Submit2" type="button" value="退出" runat="server">
	<% } %>
</div>
