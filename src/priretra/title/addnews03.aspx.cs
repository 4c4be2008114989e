/*
 * Lets a logged-in admin choose which products are linked to the news item given by the nid query
 * string. On first load it fills a brand drop-down and an indented product-class tree, and when
 * nid is present it preloads lbRight with the products already linked in DB_Pronew. The search
 * button adds matching products to lbLeft, and the arrow buttons move selected entries between the
 * two list boxes. The image button rewrites the DB_Pronew rows for nid from lbRight and reloads
 * the page, so the list is rebuilt from the database.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_title_addnews03 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the session flag the script sends the top window to the login page, and
        // Response.End stops the request so none of the code below runs.
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // The onclick returns whatever clicka returns, and a false return cancels the save
        // postback in the browser.
        ImageButton1.Attributes["onclick"] = "return clicka();";
        if (!IsPostBack)
        {
            Bind();
            if (Request.QueryString["nid"] != null)
            {
                upbind();
            }
            // The tree starts at the root parent id 0 with the prefix "|--".
            Display("0", "|--");
        }
    }

    #region 绑定品牌列表
    /// <summary>
    /// Appends one item per visible brand of the current language in pinpaiorder, with pinpainame
    /// as the text and pinpaiid as the value, after any items already in the list.
    /// </summary>
    private void Bind()
    {
        string strSql32 = "select * from DB_Pinpai where visible=true and languages=" + info.languages("") + " order by pinpaiorder";
        DataTable dt = access.GreatDs(strSql32).Tables[0];
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow r in dt.Rows)
            {
                propinpai.Items.Add(new ListItem(r["pinpainame"].ToString(), r["pinpaiid"].ToString()));
            }
        }
    }
    #endregion

    #region 绑定产品类别树
    /// <summary>
    /// Builds the tree depth-first: each class is added and then its children right after it, and
    /// the prefix grows by "|-" per level, so a root shows as "|--A", its child as "|-|--B" and a
    /// grandchild as "|-|-|--C". Each node costs one query, and recursion stops at a class with no
    /// children.
    /// </summary>
    private void Display(string parentid, string space)
    {
        //获取分类
        string sql = "Select * From DB_Productclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
        DataTable dt = access.GreatDs(sql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                typeid.Items.Add(new ListItem(space + "" + dr["classname"].ToString() + "", "" + dr["classid"].ToString() + ""));
                Display(dr["classid"].ToString(), "|-" + space);
            }
        }
    }
    #endregion

    #region 绑定已选择的产品列表
    /// <summary>
    /// A non-numeric nid parses to 0. For each link row a second query looks up the product name,
    /// link rows whose product is missing are skipped, and each item's value is the proid.
    /// </summary>
    private void upbind()
    {
        int nid;
        int.TryParse(Request.QueryString["nid"], out nid);
        string strSql21 = "select * from DB_Pronew where newsid=" + nid;
        DataTable dt = access.GreatDs(strSql21).Tables[0];
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow r in dt.Rows)
            {
                string strSql11 = "select top 1 * from DB_Shoppro where proid=" + r["proid"].ToString();
                DataTable dt1 = access.GreatDs(strSql11).Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    lbRight.Items.Add(new ListItem(dt1.Rows[0]["proname"].ToString() + "", r["proid"].ToString()));
                }
            }
        }
    }
    #endregion

    protected void btnToAllRight_Click(object sender, EventArgs e)
    {
        if (lbLeft.SelectedItem != null)
            AddItemFromSourceListBox(lbLeft, lbRight);
    }
    protected void btnToRight_Click(object sender, EventArgs e)
    {
        if (lbLeft.SelectedItem != null)
            AddItemFromSourceListBox(lbLeft, lbRight);
    }
    /// <summary>
    /// RemoveSelectedItem removes every selected entry from lbRight.
    /// </summary>
    protected void btnToLeft_Click(object sender, EventArgs e)
    {
        if (lbRight.SelectedItem != null)
            RemoveSelectedItem(lbRight);
    }
    /// <summary>
    /// RemoveSelectedItemAll removes only the first selected entry.
    /// </summary>
    protected void btnToAllLeft_Click(object sender, EventArgs e)
    {
        RemoveSelectedItemAll(lbRight);
    }

    /// <summary>
    /// SelectedItem is the lowest-index selected item, so one call removes just that one.
    /// </summary>
    private void RemoveSelectedItemAll(ListBox listControl)
    {
        if (listControl.SelectedItem != null)
        {
            listControl.Items.Remove(listControl.SelectedItem);
        }
    }

    /// <summary>
    /// Each RemoveAt shifts the later items up, and SelectedIndex is read again on every pass. The
    /// loop therefore ends only when no selected item is left.
    /// </summary>
    private void RemoveSelectedItem(ListBox listControl)
    {
        while (listControl.SelectedIndex != -1)
        {
            listControl.Items.RemoveAt(listControl.SelectedIndex);
        }
    }

    /// <summary>
    /// Nothing is added when the value of the first selected source item already appears in the
    /// target. Otherwise each selected source item that Items.Contains does not find in the target
    /// is appended.
    /// </summary>
    private void AddItemFromSourceListBox(ListBox sourceBox, ListBox targetBox)
    {
        string listed = "0";
        foreach (ListItem targetTemp in targetBox.Items)
        {
            if (sourceBox.SelectedValue == targetTemp.Value)
            {
                listed = "1";
                break;
            }
        }

        foreach (ListItem temp in sourceBox.Items)
        {
            if (temp.Selected && !targetBox.Items.Contains(temp) && listed == "0")
            {
                targetBox.Items.Add(new ListItem(temp.Text, sourceBox.SelectedValue));
            }
        }
    }
    #region 添加已选中的产品信息
    /// <summary>
    /// Only acts when nid is present.
    /// </summary>
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (Request.QueryString["nid"] != null)
        {
            int nid;
            int.TryParse(Request.QueryString["nid"], out nid);
            // All existing links for the news item are deleted first, so the rows inserted below
            // replace the old set.
            access.DoSql("delete from DB_Pronew where newsid=?", nid);
            for (int j = 0; j < lbRight.Items.Count; j++)
            {
                int proid;
                int.TryParse(lbRight.Items[j].Value, out proid);
                string strSql;
                // After the delete above, this only finds a row inserted earlier in this same
                // loop, when lbRight holds the same proid twice. Deleting it before the insert
                // leaves one row per proid.
                string strSql2 = "Select * From DB_Pronew Where newsid =" + nid + " and proid=" + proid + "";
                DataTable dt2 = access.GreatDs(strSql2).Tables[0];
                if (dt2.Rows.Count > 0)
                {
                    strSql = "delete from DB_Pronew where pronewid=" + dt2.Rows[0]["pronewid"].ToString() + "";
                    access.DoSql(strSql);
                }

                strSql = "insert into DB_Pronew (proid,newsid) values (" + proid + "," + nid + ")";
                access.DoSql(strSql);
            }
            // The redirect reloads the page with nid, so upbind rebuilds lbRight from the saved
            // rows.
            Response.Write("<script language='javascript'>window.location.href='addnews03.aspx?nid=" + nid + "';</script>");
            Response.End();
        }
    }
    #endregion

    #region 关键字搜索
    /// <summary>
    /// Results are appended to lbLeft without clearing it, so repeated searches accumulate.
    /// </summary>
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        string listed = "0";
        string strSql11 = "select * from DB_Shoppro where visible=true and languages=" + info.languages("") + " ";
        // A value of "0" in either drop-down means no filter. The class filter matches typeid
        // exactly, so products in subclasses are not included.
        if (typeid.SelectedValue != "0")
        {
            int tid;
            int.TryParse(typeid.SelectedValue, out tid);
            strSql11 += " and typeid=" + tid + "";
        }
        if (propinpai.SelectedValue != "0")
        {
            int pid;
            int.TryParse(propinpai.SelectedValue, out pid);
            strSql11 += " and propinpai=" + pid + "";
        }
        if (re.replace(keyname.Value) != "")
        {
            strSql11 += " and (proname like '%" + re.replace(keyname.Value) + "%' or procode like '%" + re.replace(keyname.Value) + "%')";
        }
        DataTable dt1 = access.GreatDs(strSql11).Tables[0];
        if (dt1.Rows.Count > 0)
        {
            foreach (DataRow r in dt1.Rows)
            {
                // The flag is reset for each result row so that only proids already in lbLeft are
                // skipped.
                listed = "0";
                for (int j = 0; j < lbLeft.Items.Count; j++)
                {
                    if (r["proid"].ToString() == lbLeft.Items[j].Value)
                    {
                        listed = "1";
                        break;
                    }
                }
                if (listed == "0")
                {
                    lbLeft.Items.Add(new ListItem(r["proname"].ToString(), r["proid"].ToString()));
                }
            }
        }
    }
    #endregion
}
