<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.priretra_title_vote_add" %>
<html>
<head>
<meta charset="utf-8" />
<title>在线调查</title>
<script type="text/javascript">
function CheckFrm() {
    if (document.getElementById("vote").value == "") {
        alert("请输入调查主题！");
        return false;
    }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="vote.aspx">在线调查</a></p>
<table>
<tr><td>调查主题</td><td><input id="vote" type="text" runat="server" size="60" /></td></tr>
<tr><td>开始时间</td><td><input id="time1" type="text" runat="server" /></td></tr>
<tr><td>结束时间</td><td><input id="time2" type="text" runat="server" /></td></tr>
<tr><td>多选</td><td><asp:CheckBox ID="isselect" runat="server" /></td></tr>
<tr><td></td><td><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" /></td></tr>
</table>
</form>
</body>
</html>
