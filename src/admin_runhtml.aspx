<%@ Page language="c#" Codebehind="admin_runhtml.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_runhtml" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>生成静态页面</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
</body>
</html>
