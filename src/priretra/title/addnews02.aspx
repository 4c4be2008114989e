<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="ASP.priretra_title_addnews02" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<html>
<head>
<meta charset="utf-8" />
<title>文章内容</title>
<script type="text/javascript">
function clicka() {
    return confirm("确定保存吗？");
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="news.aspx">文章管理</a></p>
<FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
