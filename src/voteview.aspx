<%@ Page language="c#" Codebehind="voteview.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.voteview" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8">
	<title>调查结果</title>
	<link rel="stylesheet" type="text/css" href="css/default.css">
</head>
<body>
	<% LbVoteView(); %>
	<p align="center"><a href="javascript:window.close()">关闭窗口</a></p>
</body>
</html>
