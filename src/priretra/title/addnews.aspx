<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.addnews" %>
<html>
<head>
<meta charset="utf-8" />
<title>添加文章</title>
<script type="text/javascript">
function CheckFrm() {
    if (document.getElementById("newsname").value == "") {
        alert("请输入文章标题！");
        return false;
    }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<p><a href="news.aspx">文章管理</a></p>
<table>
<tr id="cn" runat="server"><td>标题</td><td><input id="newsname" type="text" runat="server" size="60" /></td></tr>
<tr id="typecn" runat="server"><td>分类</td><td><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">请选择分类</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>热点</td><td><asp:RadioButtonList ID="ishot" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="True">是</asp:ListItem><asp:ListItem Value="False" Selected="True">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>排序</td><td><input id="newsorder" type="text" runat="server" value="0" size="5" /></td></tr>
<tr><td>属性</td><td><asp:CheckBox ID="visible" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="isnew" runat="server" Text="最新" /></td></tr>
<tr><td>作者</td><td><input id="author" type="text" runat="server" /></td></tr>
<tr><td>邮箱</td><td><input id="email" type="text" runat="server" /></td></tr>
<tr><td>关键字</td><td><input id="keys" type="text" runat="server" size="60" /></td></tr>
<tr><td>链接地址</td><td><input id="newsurl" type="text" runat="server" size="60" /></td></tr>
<tr><td>更新时间</td><td><input name="updatetime" type="text" value="<%=times %>" /></td></tr>
<tr><td>附件</td><td><asp:TextBox ID="newsfile" runat="server" Columns="40" /> <input id="file1" type="file" runat="server" /> <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></td></tr>
<tr><td>附件地址</td><td><input id="newsfileurl" type="text" runat="server" size="60" /></td></tr>
<tr><td></td><td><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" /></td></tr>
</table>
</form>
</body>
</html>
