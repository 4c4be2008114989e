<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.priretra_title_vote" %>
<html>
<head>
<meta charset="utf-8" />
<title>在线调查</title>
<script type="text/javascript">
function SelectAll(checked) {
    var boxes = document.getElementsByTagName("input");
    for (var i = 0; i < boxes.length; i++) {
        if (boxes[i].type == "checkbox") boxes[i].checked = checked;
    }
}
function CheckSelect(needed, action) {
    var boxes = document.getElementsByTagName("input");
    for (var i = 0; i < boxes.length; i++) {
        if (boxes[i].type == "checkbox" && boxes[i].checked) return action != "del" || confirm("确定删除选中的记录吗？");
    }
    if (needed) alert("请选择记录！");
    return !needed;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="news.aspx">文章管理</a> | <a href="vote_add.aspx">添加调查</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="voteid" Width="100%" OnRowDataBound="GridView1_RowDataBound">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="vote" HeaderText="调查主题" />
<asp:BoundField DataField="time1" HeaderText="开始时间" />
<asp:BoundField DataField="time2" HeaderText="结束时间" />
<asp:BoundField DataField="isselect" HeaderText="多选" />
<asp:BoundField DataField="voteid" />
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href='vote_add.aspx?vid=<%# Eval("voteid") %>'>编辑</a>|<a href='vote.aspx?action=del&amp;vid=<%# Eval("voteid") %>' onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="删除选中" OnClick="ImageButton1_Click" />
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
