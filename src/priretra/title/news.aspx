<%@ Page Language="C#" AutoEventWireup="true" CodeFile="news.aspx.cs" Inherits="news" %>
<html>
<head>
<meta charset="utf-8" />
<title>文章管理</title>
<script type="text/javascript">
function SelectAll(checked) {
    var boxes = document.getElementsByTagName("input");
    for (var i = 0; i < boxes.length; i++) {
        if (boxes[i].type == "checkbox") boxes[i].checked = checked;
    }
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="addnews.aspx">添加文章</a> | <a href="newsclass.aspx">文章分类</a> | <a href="vote.aspx">在线调查</a></p>
<p>
<asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">所有分类</asp:ListItem></asp:DropDownList>
关键字 <input id="keyword" type="text" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="搜索" OnClick="ImageButton1_Click" />
</p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" Width="100%" OnRowDataBound="GridView1_RowDataBound">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="标题"><ItemTemplate><asp:HyperLink ID="HyperLink1" runat="server" Target="_blank" Text='<%# Eval("newsname") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="typeid" HeaderText="分类" />
<asp:BoundField DataField="visible" HeaderText="显示" />
<asp:BoundField DataField="isnew" HeaderText="最新" />
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href='addnews.aspx?nid=<%# Eval("newsid") %>'>编辑</a>|<a href='addnews02.aspx?nid=<%# Eval("newsid") %>'>内容</a>|<a href='addnews03.aspx?nid=<%# Eval("newsid") %>'>相关产品</a>|<a href='news.aspx?action=del&amp;nid=<%# Eval("newsid") %>' onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="newsid" />
<asp:BoundField DataField="typeid" />
</Columns>
</asp:GridView>
<p>
<asp:Label ID="LblRecordCount" runat="server" /> <asp:Label ID="LblCurrentIndex" runat="server" /> <asp:Label ID="LblPageCount" runat="server" />
<asp:LinkButton ID="btnFirst" runat="server" OnClick="PagerButtonClick">首页</asp:LinkButton>
<asp:LinkButton ID="btnPrev" runat="server" OnClick="PagerButtonClick">上一页</asp:LinkButton>
<asp:LinkButton ID="btnNext" runat="server" OnClick="PagerButtonClick">下一页</asp:LinkButton>
<asp:LinkButton ID="btnLast" runat="server" OnClick="PagerButtonClick">尾页</asp:LinkButton>
跳转到 <asp:DropDownList ID="ddlCurrentPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /> 页
</p>
</form>
</body>
</html>
