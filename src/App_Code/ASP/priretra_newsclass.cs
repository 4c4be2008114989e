/*
 * Renders the news category tree as nested HTML tables in Label1 and applies row actions passed in
 * the query string. Page_Load checks Adminlogin, then on first load writes a header table and
 * calls Display from parent 0. Display recurses through DB_Newsclass, and after each call's loop
 * it also checks the action and cid values. On an action request, whichever call finishes its loop
 * first runs the delete or flag update and redirects to newsclass.aspx, which ends the request.
 * ImageButton1_Click reads the checked ids with their order_ text boxes and saves each new
 * classorder.
 */
namespace ASP {
    using System;
    
    
    public class priretra_newsclass : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected Controlre controlre_1;
        
        protected System.Web.UI.WebControls.Label Label1;
        
        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e) {
            // Without the Adminlogin session entry, the top window goes to the login page and
            // Response.End stops all further work.
            if ((Session["Adminlogin"] == null)) {
                Response.Write("<script language=javascript>window.top.location.href=\'../login.aspx\';</script>");
                Response.End();
            }
            // The client-side CheckSelect(chk) decides whether the save button posts back.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(chk);";
            // Label1's text lives in view state, so the tree is built only once. On postback the
            // rendered HTML is kept, and building it again would append a second copy.
            if ((IsPostBack == false)) {
                // The header checkbox is named chka, not chk, so it toggles the row boxes through
                // SelectCheckBox but is not part of the chk values read on submit.
                this.Label1.Text = (this.Label1.Text + "<table width=\'100%\' border=\'1\' cellpadding=\'0\' cellspacing=\'0\' bordercolor=\'#E2E7EB\'><tr class=\'" +
                            "title01\' bgcolor=\'#E2E7EB\'><td width=5%><input id=\'Checkbox1\' type=\'checkbox\' name=\'c" +
                            "hka\' value=\'0\' onClick=\'SelectCheckBox(chk,this)\' /></td><td width=42%>");
                this.Label1.Text = (this.Label1.Text + "分类名称");
                this.Label1.Text = (this.Label1.Text + "</td><td width=10%>是否显示</td><td width=12%>排序</td><td width=20%>操作</td></tr></table>");
                this.Display("0", "|--");
            }
        }
        
        /// <summary>
        /// Gives an integer string or "0" for null, non-numeric or out-of-range input. For example,
        /// " 12" gives "12".
        /// </summary>
        private static string SafeNumber(object value) {
            long number;
            if (((value != null) 
                        && long.TryParse(value.ToString(), out number))) {
                return number.ToString();
            }
            return "0";
        }
        
        /// <summary>
        /// Callers pass only "0" or a classid read from the table as parentid. A row whose amount
        /// is not "0" gets a link that calls open_menu on tr_&lt;classid&gt;, plus a table row with
        /// that id wrapping its children. The recursive call draws those children with
        /// "&amp;nbsp;&amp;nbsp;" added to the indent. A row whose amount is "0" links to its edit
        /// page and is not recursed into, so its children are not shown.
        /// </summary>
        private void Display(string parentid, string space) {
            string sql;
            System.Data.DataTable dt;
            sql = ("Select * From DB_Newsclass Where parentid =" 
                        + (parentid + (" and languages=" 
                        + (info.languages("") + " Order By classorder"))));
            dt = access.GreatDs(sql).Tables[0];
            if ((dt.Rows.Count > 0)) {
                foreach (System.Data.DataRow dr in dt.Rows) {
                    if ((dr["amount"].ToString() != "0")) {
                        this.Label1.Text = (this.Label1.Text 
                                    + ("<table width=\'100%\' border=\'0\' cellpadding=\'0\' cellspacing=\'0\'><tr><td wi"
                                        + ("dth=5%><input id=\'Checkbox1\' type=\'checkbox\' name=\'chk\' value=" 
                                        + (dr["classid"].ToString() + (" /></td><td align=left height=22 width=42%>" 
                                        + (space + ("<a href=\'javascript:open_menu(tr_" + (dr["classid"].ToString() + ");\'>"))))))));
                        this.Label1.Text = (this.Label1.Text + (""
                                        + (dr["classname"].ToString() + "")));
                        this.Label1.Text = (this.Label1.Text + "</a></td>");
                        // visible prints as "True" or "False". A visible class shows yes.gif with
                        // action=yess, which clears visible, and a hidden one shows no.gif with
                        // action=noo, which sets it, so each click flips the flag.
                        if ((dr["visible"].ToString() == "True")) {
                            this.Label1.Text = (this.Label1.Text + ("<td width=\'10%\'><a href=\'newsclass.aspx?action=yess&amp;cid=" + (dr["classid"].ToString() + "\'><img src=\'../images/yes.gif\' border=\'0\' /></a></td>")));
                        }
                        else {
                            this.Label1.Text = (this.Label1.Text + ("<td width=\'10%\'><a href=\'newsclass.aspx?action=noo&amp;cid=" + (dr["classid"].ToString() + "\'><img src=\'../images/no.gif\' border=\'0\' /></a></td>")));
                        }
						// The text box is named order_<classid> to match the checkbox value, so
						// ImageButton1_Click can find the posted order for each checked id.
						this.Label1.Text = (this.Label1.Text + ("<td width=12%><input id=\'Text1\' type=\'text\' name=\'order_" + (dr["classid"].ToString() + ("\' size=\'3\' value=\'" + (dr["classorder"].ToString() + "\' /></td>")))));
                        this.Label1.Text = (this.Label1.Text + ("<td width=20%><a href=\'addnewsclass.aspx?cid=" + (dr["classid"].ToString() + "\'>编辑</a>")));
                        // The remove link appears only when the system column is False, so system
                        // classes cannot be removed from this list.
                        if ((dr["system"].ToString() == "False")) {
                            this.Label1.Text = (this.Label1.Text + ("|<a href=\'newsclass.aspx?action=del&amp;cid=" + (dr["classid"].ToString() + "\'>移除</a>")));
                        }
                        Label1.Text = (Label1.Text + "</td></tr></table>");
                        Label1.Text = (Label1.Text + "<table  width=\'100%\' border=\'0\' cellpadding=\'0\' cellspacing=\'0\'><tr id=\'t" +
                                "r_" + (dr["classid"].ToString() + "\' style=\'display:; \'><td>"));
                        Display(dr["classid"].ToString(), ("&nbsp;&nbsp;" + space));
                        Label1.Text = (Label1.Text + "</td></tr></table>");
                    }
                    else {
                        // With amount "0", the name links straight to the edit page with lan=cn,
                        // and no tr_ container is written.
                        this.Label1.Text = (this.Label1.Text 
                                    + ("<table width=\'100%\' border=\'0\' cellpadding=\'0\' cellspacing=\'0\'><tr><td wi"
                                        + ("dth=5%><input id=\'Checkbox1\' type=\'checkbox\' name=\'chk\' value=" 
                                        + (dr["classid"].ToString() + (" /></td><td align=left height=22 width=42%>" 
                                        + (space + ""))))));
                        this.Label1.Text = (this.Label1.Text + ("<a href=\'addnewsclass.aspx?cid=" 
                                        + (dr["classid"].ToString() + ("&lan=cn\'>" 
                                        + (dr["classname"].ToString() + "</a>")))));
                        if ((dr["visible"].ToString() == "True")) {
                            this.Label1.Text = (this.Label1.Text + ("<td width=\'10%\'><a href=\'newsclass.aspx?action=yess&amp;cid=" + (dr["classid"].ToString() + "\'><img src=\'../images/yes.gif\' border=\'0\' /></a></td>")));
                        }
                        else {
                            this.Label1.Text = (this.Label1.Text + ("<td width=\'10%\'><a href=\'newsclass.aspx?action=noo&amp;cid=" + (dr["classid"].ToString() + "\'><img src=\'../images/no.gif\' border=\'0\' /></a></td>")));
                        }
						this.Label1.Text = (this.Label1.Text + ("<td width=12%><input id=\'Text1\' type=\'text\' name=\'order_" + (dr["classid"].ToString() + ("\' size=\'3\' value=\'" + (dr["classorder"].ToString() + "\' /></td>")))));
                        this.Label1.Text = (this.Label1.Text + ("<td width=20%><a href=\'addnewsclass.aspx?cid=" + (dr["classid"].ToString() + "\'>编辑</a>")));
                        if ((dr["system"].ToString() == "False")) {
                            this.Label1.Text = (this.Label1.Text + ("|<a href=\'newsclass.aspx?action=del&amp;cid=" + (dr["classid"].ToString() + "\'>移除</a>")));
                        }
                        this.Label1.Text = (this.Label1.Text + "</td></tr></table>");
                    }
                }
            }
            // This runs at the end of every Display call. On an action request, the first call to
            // reach it redirects, and Response.End stops the remaining recursion and rendering.
            if (((Request.QueryString["action"] != null) 
                        && (Request.QueryString["cid"] != null))) {
                string sql1;
                System.Data.DataTable dt1;
                string oclass;
                oclass = "0";
                // oclass starts with "0", and whatever re.returnnewstype returns is appended. It
                // is then spliced unchanged into both IN lists below.
                oclass = (oclass + re.returnnewstype("", SafeNumber(Request.QueryString["cid"]), info.languages("")));
                // Removes the listed classes and then every news row whose typeid is among them,
                // as two separate statements.
                if ((Request.QueryString["action"] == "del")) {
                    sql = ("delete From DB_Newsclass Where classid in ("
                                + (oclass + ")"));
                    access.DoSql(sql);
                    sql = ("delete From DB_News Where typeid in ("
                                + (oclass + ")"));
                    access.DoSql(sql);
                }
                // yes and no set ishead; the links drawn here use only yess, noo and del.
                if ((Request.QueryString["action"] == "yes")) {
                    sql = ("update  DB_Newsclass set ishead=0 Where classid="
                                + (SafeNumber(Request.QueryString["cid"]) + ""));
                    access.DoSql(sql);
                }
                // no sets ishead=1 only if the class exists. If its classlink is empty, the user
                // is sent to the class edit page to enter one, and ishead stays 1.
                if ((Request.QueryString["action"] == "no")) {
                    sql1 = ("select * from DB_Newsclass where classid="
                                + (SafeNumber(Request.QueryString["cid"]) + ""));
                    dt1 = access.GreatDs(sql1).Tables[0];
                    if ((dt1.Rows.Count > 0)) {
                        sql = ("update  DB_Newsclass set ishead=1 Where classid="
                                    + (SafeNumber(Request.QueryString["cid"]) + ""));
                        access.DoSql(sql);
                        if ((dt1.Rows[0]["classlink"].ToString() == "")) {
                            Response.Write(("<script language=\'javascript\'>alert(\'请输入链接地址！\');window.location.href=\'addnews" +
                                        "class.aspx?cid=" 
                                            + (SafeNumber(Request.QueryString["cid"]) + "\';</script>")));
                            Response.End();
                        }
                    }
                }
                if ((Request.QueryString["action"] == "yess")) {
                    sql = ("update  DB_Newsclass set visible=0 Where classid="
                                + (SafeNumber(Request.QueryString["cid"]) + ""));
                    access.DoSql(sql);
                }
                if ((Request.QueryString["action"] == "noo")) {
                    sql = ("update  DB_Newsclass set visible=1 Where classid="
                                + (SafeNumber(Request.QueryString["cid"]) + ""));
                    access.DoSql(sql);
                }
                // Any action value, known or not, ends with a reload of the list without the query
                // string, so refreshing the page does not repeat the action.
                Response.Write("<script language=javascript>window.location.href=\'newsclass.aspx\';</script>");
                Response.End();
            }
        }
        
        /// <summary>
        /// Checked boxes that share the name chk post as one comma-joined value. For example, boxes
        /// 3 and 7 give "3,7", and order_3 = "2" then sets classorder 2 on classid 3. A non-numeric
        /// order or id becomes 0.
        /// </summary>
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string ids;
            ids = Request.Form["chk"];
            if ((ids != "")) {
                string[] id;
                string orders;
                string sql;
                int tempId;
                id = ids.Split(',');
                for (tempId = 0; (tempId <= (id.Length - 1)); tempId = (tempId + 1)) {
                    // Ids equal to "0" are skipped.
                    if ((id[tempId] != "0")) {
                        orders = Request.Form[("order_" + id[tempId])];
                        sql = ("update DB_Newsclass set classorder="
                                    + (SafeNumber(orders) + ("  Where classid ="
                                    + (SafeNumber(id[tempId]) + ""))));
                        access.DoSql(sql);
                    }
                }
                // The alert and redirect run only after every checked row has been updated.
                Response.Write("<script language=javascript>alert(\'更新成功!\');window.location.href=\'newsclass.aspx" +
                            "\';</script>");
                Response.End();
            }
        }
        
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected new ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
}
