/*
 * Lists news items in a paged GridView, filtered by class and by a keyword in the title, and
 * carries out single-item actions sent in the query string. On first load it builds the class
 * drop-down, binds the grid, and then lets Bind apply any nid/action pair and redirect to the bare
 * news.aspx. RowDataBound replaces class ids with their names and turns the visible and isnew
 * flags into links that send those actions. The custom pager buttons store their target page,
 * counting from 1, in CommandName.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class news : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            Display("0", "|--");
            // When an action is present, the redirect in Bind replaces this rendering.
            GridViewBind("");
            Bind();
        }
    }

    private void Bind()
    {
        // Both nid and action are required. An unrecognised action changes nothing but still
        // redirects.
        if (Request.QueryString["nid"] != null && Request.QueryString["action"] != null)
        {
            int nid;
            int.TryParse(Request.QueryString["nid"], out nid);
            string strSql;
            // The yes/no action names describe the current state, so yes1 (currently visible)
            // hides the item and no1 shows it. yes2 and no2 work the same way for isnew.
            if (Request.QueryString["action"] == "yes1")
            {
                strSql = "update DB_News set visible=0 where newsid=" + nid + "";
                access.DoSql(strSql);
            }
            if (Request.QueryString["action"] == "no1")
            {
                strSql = "update DB_News set visible=1 where newsid=" + nid + "";
                access.DoSql(strSql);
            }
            if (Request.QueryString["action"] == "yes2")
            {
                strSql = "update DB_News set isnew=0 where newsid=" + nid + "";
                access.DoSql(strSql);
            }
            if (Request.QueryString["action"] == "no2")
            {
                strSql = "update DB_News set isnew=1 where newsid=" + nid + "";
                access.DoSql(strSql);
            }
            // Deleting an item also removes its product links in DB_Pronew.
            if (Request.QueryString["action"] == "del")
            {
                strSql = "delete from DB_News where newsid=" + nid + "";
                access.DoSql(strSql);

                strSql = "delete from DB_Pronew where newsid=" + nid + "";
                access.DoSql(strSql);
            }
            Response.Write("<script language='javascript'>window.location.href='news.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Same depth-first tree as in the product pages, with one "|-" added per level and one query
    /// per class.
    /// </summary>
    private void Display(string parentid, string space)
    {
        //获取分类
        string sql = "Select * From DB_Newsclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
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

    private void GridViewBind(string Sqlsort)
    {
        string strSql = "select * from DB_News where languages=" + info.languages("") + "";
        if (typeid.SelectedValue != "0")
        {
            int tid;
            int.TryParse(typeid.SelectedValue, out tid);
            strSql += " and typeid=" + tid + "";
        }
        if (re.replace(keyword.Value) != "")
        {
            strSql += " and newsname like '%" + re.replace(keyword.Value) + "%'";
        }
        DataTable dt = access.GreatDs(strSql).Tables[0];
        GridView1.DataSource = dt.DefaultView;
        GridView1.DataBind();
        // The labels show the page counting from 1. PageIndex counts from 0.
        LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
        LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
        LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
        // With no rows all paging controls are hidden, and with a single page only the buttons are
        // hidden.
        if (dt.Rows.Count == 0)
        {
            btnFirst.Visible = false;
            btnPrev.Visible = false;
            btnNext.Visible = false;
            btnLast.Visible = false;
            LblCurrentIndex.Visible = false;
            LblPageCount.Visible = false;
            LblRecordCount.Visible = false;
        }
        else if (GridView1.PageCount == 1)
        {
            btnFirst.Visible = false;
            btnPrev.Visible = false;
            btnNext.Visible = false;
            btnLast.Visible = false;
        }

        btnFirst.CommandName = "1";
        // CommandName holds a page number counting from 1. With PageIndex 2 (page 3), Prev gets
        // "2" and Next gets "4", and on the first page Prev stays "1".
        btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
        btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
        btnLast.CommandName = GridView1.PageCount.ToString();

        // The list holds page numbers from 1 to PageCount, so its SelectedIndex lines up with the
        // 0-based PageIndex.
        ddlCurrentPage.Items.Clear();
        if (GridView1.PageCount > 0)
        {
            for (int i = 1; i <= GridView1.PageCount; i++)
            {
                ddlCurrentPage.Items.Add(i.ToString());
            }
            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }
    }
    protected void PagerButtonClick(object sender, EventArgs e)
    {
        //获取需要翻转到的页码
        GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
        //为控件绑定数据源
        GridViewBind("");
    }

    /// <summary>
    /// Cell 6 holds the newsid, cell 7 the type id, cell 2 the class id, and cells 3 and 4 the
    /// visible and isnew flags. Rows without CheckBox1 are left untouched.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if ((e.Row.RowType == DataControlRowType.Header) || (e.Row.RowType == DataControlRowType.DataRow))
        {
            HyperLink hlNameEdit = (HyperLink)e.Row.FindControl("HyperLink1");
            CheckBox chkSelect = (CheckBox)e.Row.FindControl("CheckBox1");
            if (chkSelect != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Type 2 items link to news_01.aspx and every other type links to help_01.aspx
                    // with its typeid.
                    if (e.Row.Cells[7].Text == "2")
                    {
                        hlNameEdit.NavigateUrl = fun.geturl1("") + "news_01.aspx?id=" + e.Row.Cells[6].Text;
                    }
                    else
                    {
                        hlNameEdit.NavigateUrl = fun.geturl1("") + "help_01.aspx?typeid=" + e.Row.Cells[7].Text + "&id=" + e.Row.Cells[6].Text;
                    }
                    e.Row.Cells[1].Width = 180;
                    // Each data row runs its own query to turn the class id into a name. If the
                    // class is not found, the id stays in the cell.
                    string strSql11 = "select * from DB_Newsclass where classid=" + e.Row.Cells[2].Text + "";
                    DataTable dt = access.GreatDs(strSql11).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        e.Row.Cells[2].Text = dt.Rows[0]["classname"].ToString();
                    }
                    // "True" comes from the bound boolean, so a visible item gets the yes1 link,
                    // and clicking it hides the item through Bind.
                    if (e.Row.Cells[3].Text == "True")
                        e.Row.Cells[3].Text = "<a href=news.aspx?action=yes1&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/yes.gif' border='0' /></a>";
                    else
                        e.Row.Cells[3].Text = "<a href=news.aspx?action=no1&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/no.gif' border='0' /></a>";
                    if (e.Row.Cells[4].Text == "True")
                        e.Row.Cells[4].Text = "<a href=news.aspx?action=yes2&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/yes.gif' border='0' /></a>";
                    else
                        e.Row.Cells[4].Text = "<a href=news.aspx?action=no2&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/no.gif' border='0' /></a>";

                    // onmouseout restores the row's own inline background after the hover colour.
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");

                }
                else if (e.Row.RowType == DataControlRowType.Header)
                {
                    chkSelect.Attributes.Add("onclick", "SelectAll(this.checked)");
                }
                // The id cells are hidden on header and data rows alike, so the columns stay
                // aligned.
                e.Row.Cells[6].Visible = false;
                e.Row.Cells[7].Visible = false;
            }
        }
    }
    protected void GridView1_Sorting(Object sender, GridViewSortEventArgs e)
    {
        string sqlsort = "select * from DB_News where languages=" + info.languages("") + " ";
        if (typeid.SelectedValue != "0")
        {
            int tid;
            int.TryParse(typeid.SelectedValue, out tid);
            sqlsort += " and typeid=" + tid + "";
        }
        if (re.replace(keyword.Value) != "")
        {
            sqlsort += " and newsname like '%" + re.replace(keyword.Value) + "%'";
        }
        GridViewBind(sqlsort);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Page items start at 1, so the selected index is already the 0-based PageIndex.
        GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
        GridViewBind("");
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds with the current filters and keeps the current PageIndex.
        GridViewBind("");
    }


}
