<%@ Control Language="c#" AutoEventWireup="false" Codebehind="lbvote.ascx.cs" Inherits="Selbenix.lbvote" %>
<script language="javascript">
function dovote() {
	window.open('voteview.aspx', 'vote', 'width=420,height=300');
	return false;
}
</script>
<div class="mframe">
	<div class="tt">网上调查</div>
	<div id="votetitle"><%= LbVotetitle %></div>
	<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
	<asp:Label id="VoteError" runat="server"></asp:Label><br>
	<input id="AddVote1" type="button" value="投票" runat="server">
	<input id="Result1" type="button" value="查看" runat="server">
</div>
