/*
 * Adds a news class to DB_Newsclass, or edits the one given by the cid query string. On first load
 * the parent drop-down is built and, when editing, the form is filled from the stored row. Saving
 * adjusts the amount counters of parent classes, then updates or inserts the row and redirects to
 * newsclass.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class addnewsclass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        ImageButton1.Attributes["onclick"] = "return CheckFrm()";
        if (!IsPostBack)
        {
            // Display must run before upbind, because upbind selects the stored parent in typeid
            // and that item has to exist already.
            Display("0", "|--");
            if (Request.QueryString["cid"] != null)
            {
                upbind();
            }
        }
    }

    /// <summary>
    /// If no row matches, the form stays empty.
    /// </summary>
    private void upbind()
    {
        int cid;
        int.TryParse(Request.QueryString["cid"], out cid);
        string strSql = "select top 1 * from DB_Newsclass where classid=" + cid;
        DataTable dt = access.GreatDs(strSql).Tables[0];
        if (dt.Rows.Count == 0)
            return;
        typeid.SelectedValue = dt.Rows[0]["parentid"].ToString();
        classname.Value = dt.Rows[0]["classname"].ToString();
        classorder.Value = dt.Rows[0]["classorder"].ToString();
        classkey.Value = dt.Rows[0]["classkey"].ToString();
        FCKeditor1.Value = dt.Rows[0]["classcontent"].ToString();
        // These casts expect non-null boolean columns, and a DBNull value would throw here.
        CheckBox1.Checked = (bool)dt.Rows[0]["visible"];
        CheckBox2.Checked = (bool)dt.Rows[0]["ishead"];
        classlink.Value = dt.Rows[0]["classlink"].ToString();
        CheckBox3.Checked = (bool)dt.Rows[0]["system"];
        // A class already marked system keeps the box ticked and disabled, so it cannot be
        // unticked from this form.
        if ((bool)dt.Rows[0]["system"])
            CheckBox3.Enabled = false;
    }

    private void Display(string parentid, string space)
    {
        //获取分类
        int cid;
        // When adding, cid parses to 0, so the skip below only drops a class whose id is 0.
        int.TryParse(Request.QueryString["cid"], out cid);
        string sql = "Select * From DB_Newsclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
        DataTable dt = access.GreatDs(sql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                //编辑时不列出本类及其下级，以免成环
                if (dr["classid"].ToString() == cid.ToString())
                    continue;
                typeid.Items.Add(new ListItem(space + "" + dr["classname"].ToString() + "", "" + dr["classid"].ToString() + ""));
                Display(dr["classid"].ToString(), "|-" + space);
            }
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // A class shown in the header needs a link. The script alerts and goes back, and
        // Response.End stops the save.
        if (CheckBox2.Checked && classlink.Value == "")
        {
            Response.Write("<script language='javascript'>alert('链接地址不能不空！');window.history.go(-1);</script>");
            Response.End();
        }
        int cid;
        int.TryParse(Request.QueryString["cid"], out cid);
        int order;
        int.TryParse(classorder.Value, out order);
        string parentid;
        // A non-numeric parent value parses to 0 and becomes "0", the top level.
        if (typeid.SelectedItem.Value != "0")
        {
            int parent;
            int.TryParse(typeid.SelectedItem.Value, out parent);
            parentid = parent.ToString();
        }
        else
        {
            parentid = "0";
        }
        // A top-level parent ("0") changes no counter in this block.
        if (parentid != "0")
        {
            if (Request.QueryString["cid"] != null)
            {
                // Rows[0] expects the edited class to exist.
                string sql1 = "select top 1 * from DB_Newsclass where classid=" + cid;
                DataTable dt1 = access.GreatDs(sql1).Tables[0];
                // On edit the counters change only when the parent changes. For example, moving
                // from parent 4 to parent 9 adds 1 to class 9's amount and subtracts 1 from class
                // 4's.
                if (dt1.Rows[0]["parentid"].ToString() != parentid)
                {
                    string strTra = "update DB_Newsclass set amount=amount+1 where classid=" + parentid + "";
                    access.DoSql(strTra);
                    strTra = "update DB_Newsclass set amount=amount-1 where classid=" + dt1.Rows[0]["parentid"].ToString() + "";
                    access.DoSql(strTra);
                }
            }
            else
            {
                string strTra = "update DB_Newsclass set amount=amount+1 where classid=" + parentid + "";
                access.DoSql(strTra);
            }
        }
        string strSql;
        if (Request.QueryString["cid"] != null)
        {
            // Booleans are written as True or False by concatenation. The editor content escapes
            // single quotes by doubling them, and the other text fields go through re.replace.
            strSql = "update DB_Newsclass set parentid=" + parentid + ",classname='" + re.replace(classname.Value) + "',classorder=" + order + ",visible=" + CheckBox1.Checked + ",classlink='" + re.replace(classlink.Value) + "',classcontent='" + FCKeditor1.Value.Replace("'", "''") + "',ishead=" + CheckBox2.Checked + ",system=" + CheckBox3.Checked + ",classkey='" + re.replace(classkey.Value) + "' where classid=" + cid + "";
            access.DoSql(strSql);
            Response.Write("<script language='javascript'>alert('文章类别修改成功');window.location.href='newsclass.aspx';</script>");
            Response.End();
        }
        else
        {
            // A new class gets the current language from info.languages.
            strSql = "insert into DB_Newsclass (parentid,classname,classorder,visible,classlink,classcontent,ishead,classkey,system,languages) values (" + parentid + ",'" + re.replace(classname.Value) + "'," + order + "," + CheckBox1.Checked + ",'" + re.replace(classlink.Value) + "','" + FCKeditor1.Value.Replace("'", "''") + "'," + CheckBox2.Checked + ",'" + re.replace(classkey.Value) + "'," + CheckBox3.Checked + "," + info.languages("") + ")";
            access.DoSql(strSql);
            Response.Write("<script language='javascript'>alert('文章类别添加成功');window.location.href='newsclass.aspx';</script>");
            Response.End();
        }
    }
}
