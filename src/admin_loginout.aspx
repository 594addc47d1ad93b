<%@ Page language="c#" Codebehind="admin_loginout.aspx.cs" AutoEventWireup="false" Inherits="Selbenix.admin_loginout" %>
