<%@ Page language="c#" Codebehind="UpLoad_img.aspx.cs" AutoEventWireup="false" Inherits="galrera.UpLoad_img" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>插入图片</title>
	<link rel="stylesheet" type="text/css" href="../css/default.css">
</head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
	<div class="mframe">
		<div class="tt">上传图片（jpg或gif）</div>
		<input id="src" type="file" runat="server">
		<asp:Button id="btnUpload" runat="server" Text="上传"></asp:Button>
		<input type="button" value="取消" onclick="window.parent.close();">
	</div>
</form>
</body>
</html>
