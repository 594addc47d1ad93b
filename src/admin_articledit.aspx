<%@ Page language="c#" Codebehind="admin_articleedit.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_articledit" ValidateRequest="false" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Selbenix" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>修改新闻</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
	<script language="javascript">
	function check_empty(form) {
		if (form.ddl_class.value == 'def') {
			alert('请选择类别');
			return false;
		}
		if (form.Lb_Title.value.replace(/\s/g, '') == '') {
			alert('请输入标题');
			return false;
		}
		if (form.Freetextbox1.value.replace(/\s/g, '') == '') {
			alert('请输入内容');
			return false;
		}
		return true;
	}
	</script>
</head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
	<table align="center" width="90%" class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">修改新闻</td></tr>
		<tr><td width="80">类别：</td><td><asp:DropDownList id="ddl_class" runat="server"></asp:DropDownList></td></tr>
		<tr><td>标题：</td><td><asp:TextBox id="Lb_Title" runat="server" Columns="60"></asp:TextBox></td></tr>
		<tr><td>作者：</td><td><asp:TextBox id="Lb_Author" runat="server"></asp:TextBox></td></tr>
		<tr><td>内容：</td><td><FTB:FreeTextBox id="Freetextbox1" runat="server" Columns="80"></FTB:FreeTextBox></td></tr>
		<tr><td>图片：</td><td><input id="src2" type="file" runat="server"> jpg 或 gif</td></tr>
		<tr><td>属性：</td><td><asp:CheckBox id="Is_Commend" runat="server" Text="推荐"></asp:CheckBox> <asp:CheckBox id="Is_Index" runat="server" Text="首页显示"></asp:CheckBox></td></tr>
		<tr><td colspan="2" align="center"><input id="Submit1" type="submit" value="修改" runat="server"></td></tr>
	</table>
</form>
</body>
</html>
