<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.priretra_newsclass" %>
<html>
<head>
<meta charset="utf-8" />
<title>文章分类</title>
<script type="text/javascript">
var chk = document.getElementsByName("chk");
function CheckSelect(chk) {
    for (var i = 0; i < chk.length; i++) {
        if (chk[i].checked) return true;
    }
    alert("请选择要更新的分类！");
    return false;
}
function SelectCheckBox(chk, all) {
    for (var i = 0; i < chk.length; i++) chk[i].checked = all.checked;
}
function open_menu(row) {
    row.style.display = row.style.display == "none" ? "" : "none";
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="news.aspx">文章管理</a> | <a href="addnewsclass.aspx">添加分类</a></p>
<asp:Label ID="Label1" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="更新排序" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
