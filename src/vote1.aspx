<%@ Page language="c#" Codebehind="vote1.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.vote1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>网上调查</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
	<p align="center"><a href="vote.aspx">网上调查</a></p>
</body>
</html>
