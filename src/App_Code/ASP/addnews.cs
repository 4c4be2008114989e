/*
 * Serves an admin form that edits an existing DB_News row when the query string carries nid and
 * otherwise inserts a new one. Page_Load turns away requests without the Adminlogin session entry.
 * On first load it fills the category drop-down by walking DB_Newsclass recursively from parent 0,
 * and in edit mode it copies the row into the fields through upbind. ImageButton1_Click builds one
 * update or insert statement from the posted fields, passing numeric parts through SafeNumber and
 * the hot flag through FlagValue, then redirects back to this page with the row's id.
 * Button1_Click uploads a file on its own postback and puts the stored name into newsfile, so a
 * later save writes it.
 */
namespace ASP {
    using System;


    public class addnews : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

        protected Controlre controlre_1;

        protected System.Web.UI.HtmlControls.HtmlInputText newsname;

        protected System.Web.UI.HtmlControls.HtmlTableRow cn;

        protected System.Web.UI.WebControls.DropDownList typeid;

        protected System.Web.UI.HtmlControls.HtmlTableRow typecn;

        protected System.Web.UI.WebControls.RadioButtonList ishot;

        protected System.Web.UI.HtmlControls.HtmlInputText newsorder;

        protected System.Web.UI.WebControls.CheckBox visible;

        protected System.Web.UI.WebControls.CheckBox isnew;

        protected System.Web.UI.HtmlControls.HtmlInputText author;

        protected System.Web.UI.HtmlControls.HtmlInputText email;

        protected System.Web.UI.HtmlControls.HtmlInputText keys;

        protected System.Web.UI.HtmlControls.HtmlInputText newsurl;

        protected System.Web.UI.WebControls.TextBox newsfile;

        protected System.Web.UI.HtmlControls.HtmlInputFile file1;

        protected System.Web.UI.WebControls.Button Button1;

        protected System.Web.UI.HtmlControls.HtmlInputText newsfileurl;

        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Timestamp for the form. Page_Load sets it to the current time on first load, and upbind
        /// replaces it with the stored updatetime when an existing row is loaded.
        /// </summary>
        public string times = "";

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

        protected void Page_Load(object sender, System.EventArgs e) {
            // Without the Adminlogin session entry, the script sends the top window to the login
            // page, and Response.End stops the request so nothing below runs.
            if ((Session["Adminlogin"] == null)) {
                Response.Write("<script language=javascript>window.top.location.href=\'../login.aspx\';</script>");
                Response.End();
            }
            // Ties the client-side CheckFrm check to the image button, so it posts back only when
            // that function returns true.
            ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            // Lists and values load only on the first request. On postback view state keeps them,
            // and running Display again would append a second copy of every category to typeid.
            if ((IsPostBack == false)) {
                this.times = System.DateTime.Now.ToString();
                // Display runs before upbind so typeid already holds its items when upbind selects
                // the stored category.
                Display("0", "|--");
                if ((Request.QueryString["nid"] != null)) {
                    upbind();
                }
            }
        }
        
        /// <summary>
        /// Turns any value into a canonical integer string before it is spliced into SQL. For
        /// example, "42" and " 042 " both give "42", while null, "", "abc" or a number outside the
        /// long range give "0".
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
        /// Accepts "true" or "FALSE" in any case and returns bool's own "True" or "False". Anything
        /// else goes through SafeNumber, so "1" stays "1" and "yes" becomes "0".
        /// </summary>
        private static string FlagValue(object value) {
            bool flag;
            if (((value != null) 
                        && bool.TryParse(value.ToString(), out flag))) {
                return flag.ToString();
            }
            return SafeNumber(value);
        }
        
        /// <summary>
        /// Looks up the row for the sanitized nid, so a non-numeric nid searches for newsid 0. If
        /// no row matches, it returns and leaves the fields empty.
        /// </summary>
        private void upbind() {
            string sql;
            System.Data.DataTable dt;
            sql = ("select top 1 * from DB_News where newsid=" + SafeNumber(Request.QueryString["nid"]));
            dt = access.GreatDs(sql).Tables[0];
            if ((dt.Rows.Count == 0)) {
                return;
            }
            typeid.SelectedValue = dt.Rows[0]["typeid"].ToString();
            // The direct casts need visible and isnew to hold boolean values; a DBNull there
            // throws InvalidCastException.
            visible.Checked = ((bool)(dt.Rows[0]["visible"]));
            newsname.Value = dt.Rows[0]["newsname"].ToString();
            ishot.SelectedValue = dt.Rows[0]["ishot"].ToString();
            author.Value = dt.Rows[0]["author"].ToString();
            email.Value = dt.Rows[0]["email"].ToString();
            keys.Value = dt.Rows[0]["keys"].ToString();
            newsurl.Value = dt.Rows[0]["newsurl"].ToString();
            newsfile.Text = dt.Rows[0]["newsfile"].ToString();
            newsfileurl.Value = dt.Rows[0]["newsfileurl"].ToString();
            isnew.Checked = ((bool)(dt.Rows[0]["isnew"]));
            newsorder.Value = dt.Rows[0]["newsorder"].ToString();
            times = dt.Rows[0]["updatetime"].ToString();
        }
        
        /// <summary>
        /// Builds the drop-down depth-first: each class is added and then all of its descendants
        /// before its next sibling, and siblings follow classorder. Each level down puts another
        /// "|-" in front of the prefix. For example, root A with child B gives "|--A" and then
        /// "|-|--B". The recursion stops at classes whose query returns no rows.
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
                    typeid.Items.Add(new System.Web.UI.WebControls.ListItem((space + ("" 
                                        + (dr["classname"].ToString() + ""))), ("" + (dr["classid"].ToString() + ""))));
                    Display(dr["classid"].ToString(), ("|-" + space));
                }
            }
        }
        
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string sql;
            string tp;
            // tp always ends up as an integer string, and "0" means no category was chosen.
            if ((typeid.SelectedItem.Value != "0")) {
                tp = SafeNumber(typeid.SelectedItem.Value);
            }
            else {
                tp = "0";
            }
            string sql1;
            System.Data.DataTable dt;
            // Only the presence of nid chooses update over insert. The value is used only through
            // SafeNumber, so a non-numeric nid targets newsid 0.
            if ((Request.QueryString["nid"] != null)) {
                // The checkbox booleans concatenate as "True" or "False". updatetime is read from
                // the raw posted form field "updatetime", not from a server control.
                sql = ("update DB_News set typeid=" 
                            + tp 
                            + ",newsname=\'" 
                            + re.replace(newsname.Value) 
                            + "\',newsorder=" 
                            + SafeNumber(re.replace(newsorder.Value)) 
                            + ",author=\'" 
                            + re.replace(author.Value) 
                            + "\',email=\'" 
                            + re.replace(email.Value) 
                            + "\',visible=" 
                            + visible.Checked 
                            + ",isnew=" 
                            + isnew.Checked 
                            + ",keys=\'" 
                            + re.replace(keys.Value) 
                            + "\',updatetime=\'" 
                            + re.replace(Request.Form["updatetime"]) 
                            + "\',newsurl=\'" 
                            + re.replace(newsurl.Value) 
                            + "\',newsfile=\'" 
                            + re.replace(newsfile.Text) 
                            + "\',newsfileurl=\'" 
                            + re.replace(newsfileurl.Value) 
                            + "\',ishot=" 
                            + FlagValue(re.replace(ishot.SelectedValue)) 
                            + " where newsid=" 
                            + SafeNumber(Request.QueryString["nid"]) 
                            + "");
                access.DoSql(sql);
                Response.Write("<script language=\'javascript\'>alert(\'文章信息修改成功\');window.location.href=\'addnews.aspx?nid=" +
                            "" 
                            + (SafeNumber(Request.QueryString["nid"]) + "\';</script>"));
                Response.End();
            }
            else {
                // rootin is written as an empty string. languages gets the same info.languages("")
                // value that filters the category list.
                sql = ("insert into DB_News (typeid,newsname,newsorder,visible,author,rootin,updatetime,isnew,email,keys,newsurl" +
                            ",newsfile,newsfileurl,ishot,languages) values (" 
                            + tp 
                            + ",\'" 
                            + re.replace(newsname.Value) 
                            + "\'," 
                            + SafeNumber(re.replace(newsorder.Value)) 
                            + "," 
                            + visible.Checked 
                            + ",\'" 
                            + re.replace(author.Value) 
                            + "\',\'\',\'" 
                            + re.replace(Request.Form["updatetime"]) 
                            + "\'," 
                            + isnew.Checked 
                            + ",\'" 
                            + re.replace(email.Value) 
                            + "\',\'" 
                            + re.replace(keys.Value) 
                            + "\',\'" 
                            + re.replace(newsurl.Value) 
                            + "\',\'" 
                            + re.replace(newsfile.Text) 
                            + "\',\'" 
                            + re.replace(newsfileurl.Value) 
                            + "\'," 
                            + FlagValue(re.replace(ishot.SelectedValue)) 
                            + "," 
                            + info.languages("") 
                            + ")");
                access.DoSql(sql);
                // Reads the row with the highest newsid to find the id of the row just inserted,
                // so the redirect opens it for editing. This relies on newsid increasing and on no
                // other insert landing between the two statements.
                sql1 = "select top 1 * from DB_News order by newsid desc";
                dt = access.GreatDs(sql1).Tables[0];
                if ((dt.Rows.Count > 0)) {
                    Response.Write(("<script language=\'javascript\'>alert(\'文章信息添加成功\');window.location.href=\'addnews.aspx?nid=" +
                                "" 
                                + (dt.Rows[0]["newsid"].ToString() + "\';</script>")));
                    Response.End();
                }
                else {
                    // Falls back to the news list when the table still returns no row.
                    Response.Write("<script language=\'javascript\'>alert(\'文章信息添加成功\');window.location.href=\'news.aspx\';</script>");
                    Response.End();
                }
            }
        }
        
        /// <summary>
        /// Runs on its own postback, so the other fields keep their posted values. Up's result must
        /// parse as an int within Resup's range, or Convert or the indexer throws. up.s is copied
        /// into newsfile so the next save stores it.
        /// </summary>
        protected void Button1_Click(object sender, System.EventArgs e) {
            string res;
            upload up;
            up = new upload();
            res = up.Up(file1, "../../uploadfile/news/");
            Response.Write(up.Resup[System.Convert.ToInt32(res)]);
            newsfile.Text = up.s;
        }
    }
}
