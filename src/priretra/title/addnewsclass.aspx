<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeFile="addnewsclass.aspx.cs" Inherits="addnewsclass" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<html>
<head>
<meta charset="utf-8" />
<title>文章分类</title>
<script type="text/javascript">
function CheckFrm() {
    if (document.getElementById("classname").value == "") {
        alert("请输入分类名称！");
        return false;
    }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="newsclass.aspx">文章分类</a></p>
<table>
<tr><td>上级分类</td><td><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">顶级分类</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>分类名称</td><td><input id="classname" type="text" runat="server" size="40" /></td></tr>
<tr><td>排序</td><td><input id="classorder" type="text" runat="server" value="0" size="5" /></td></tr>
<tr><td>关键字</td><td><input id="classkey" type="text" runat="server" size="40" /></td></tr>
<tr><td>链接地址</td><td><input id="classlink" type="text" runat="server" size="40" /></td></tr>
<tr><td>属性</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="头部" /> <asp:CheckBox ID="CheckBox3" runat="server" Text="系统" /></td></tr>
<tr><td>分类介绍</td><td><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server" /></td></tr>
<tr><td></td><td><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" /></td></tr>
</table>
</form>
</body>
</html>
