<%@ Page language="c#" Codebehind="upFile.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.upFile" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>上传图片</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
	<div class="mframe">
		<div class="tt">上传图片（jpg或gif）</div>
		<input id="upFile1" type="file" runat="server">
		<asp:Button id="btnUp" runat="server" Text="上传"></asp:Button>
		<asp:Button id="cha" runat="server" Text="关闭" OnClientClick="window.close();return false;"></asp:Button>
	</div>
</form>
</body>
</html>
