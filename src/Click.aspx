<%@ Page language="c#" Codebehind="Click.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.Click" ContentType="text/javascript" %>document.write('<%= hits %>');
