<%@ Page language="c#" Codebehind="ftb_inserttable.aspx.cs" AutoEventWireup="false" Inherits="galrera.ftb_inserttable" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>插入表格</title>
	<link rel="stylesheet" type="text/css" href="../css/default.css">
	<script language="javascript">
	function insertTable() {
		var f = document.forms[0], html = '<table border="' + f.border.value + '" width="' + f.width.value + '">';
		for (var r = 0; r < f.rows.value; r++) {
			html += '<tr>';
			for (var c = 0; c < f.cols.value; c++) html += '<td>&nbsp;</td>';
			html += '</tr>';
		}
		window.returnValue = html + '</table>';
		window.close();
	}
	</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<table class="mframe" cellpadding="4">
		<tr><td colspan="2" class="tm">插入表格</td></tr>
		<tr><td>行数：</td><td><input name="rows" value="2" size="4"></td></tr>
		<tr><td>列数：</td><td><input name="cols" value="2" size="4"></td></tr>
		<tr><td>边框：</td><td><input name="border" value="1" size="4"></td></tr>
		<tr><td>宽度：</td><td><input name="width" value="100%" size="4"></td></tr>
		<tr><td colspan="2" align="center"><input type="button" value="插入" onclick="insertTable();"> <input type="button" value="取消" onclick="window.close();"></td></tr>
	</table>
</form>
</body>
</html>
