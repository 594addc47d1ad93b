<%@ Page language="c#" Codebehind="add_message.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.add_message" ValidateRequest="false" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Selbenix" %>
<%@ Register TagPrefix="uc1" TagName="top" Src="top.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>发表留言</title>
	<script language="javascript">
	function check_empty(form) {
		if (document.getElementById('TextBox2').value == '' || document.getElementById('textbox1').value == '') {
			alert('请填写姓名和标题');
			return false;
		}
		return true;
	}
	</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<uc1:top id="top1" runat="server"></uc1:top>
	<table align="center" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">发表留言</td></tr>
		<tr><td>姓　名：</td><td><asp:TextBox id="TextBox2" runat="server" MaxLength="20"></asp:TextBox></td></tr>
		<tr>
			<td>性　别：</td>
			<td>
				<asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
					<asp:ListItem Value="男" Selected="True">男</asp:ListItem>
					<asp:ListItem Value="女">女</asp:ListItem>
				</asp:RadioButtonList>
			</td>
		</tr>
		<tr><td>Email：</td><td><asp:TextBox id="Textbox3" runat="server" MaxLength="50"></asp:TextBox></td></tr>
		<tr><td>标　题：</td><td><asp:TextBox id="textbox1" runat="server" MaxLength="50" Columns="40"></asp:TextBox></td></tr>
		<tr><td>内　容：</td><td><FTB:FreeTextBox id="freetextbox2" runat="server" Columns="60"></FTB:FreeTextBox></td></tr>
		<tr><td colspan="2" align="center"><input id="Submit1" type="submit" value="提交" runat="server"> <a href="guest.aspx">返回留言板</a></td></tr>
	</table>
</form>
</body>
</html>
