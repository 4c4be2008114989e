<%@ Page Language="C#" AutoEventWireup="true" %>
<script runat="server">
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (adminname.Value == System.Configuration.ConfigurationManager.AppSettings["AdminName"] && password.Value == System.Configuration.ConfigurationManager.AppSettings["AdminPassword"])
        {
            Session["Adminlogin"] = adminname.Value;
            Response.Redirect("title/news.aspx");
        }
        Response.Write("<script language='javascript'>alert('用户名或密码错误！');</" + "script>");
    }
</script>
<html>
<head><meta charset="utf-8" /><title>管理登录</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>用户名</td><td><input id="adminname" type="text" runat="server" /></td></tr>
<tr><td>密码</td><td><input id="password" type="password" runat="server" /></td></tr>
<tr><td></td><td><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="登录" OnClick="ImageButton1_Click" /></td></tr>
</table>
</form>
</body>
</html>
