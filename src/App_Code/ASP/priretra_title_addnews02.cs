/*
 * Edits the body text of one DB_News row through an FCKeditor control, after the Adminlogin
 * session check. On first load with nid, upbind copies newscontent into the editor. On submit with
 * nid, the editor's HTML is written back and the page reloads itself with the same id; without nid
 * the button does nothing.
 */
namespace ASP {
    using System;


    public class priretra_title_addnews02 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

        protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;

        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        protected System.Web.UI.HtmlControls.HtmlForm form1;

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
            if ((Session["Adminlogin"] == null)) {
                Response.Write("<script language=javascript>window.top.location.href=\'../login.aspx\';</script>");
                Response.End();
            }
            // The client-side clicka function decides whether the button posts back.
            this.ImageButton1.Attributes["onclick"] = "return clicka();";
            if (((this.IsPostBack == false) 
                        && (Request.QueryString["nid"] != null))) {
                upbind();
            }
        }

        /// <summary>
        /// Gives an integer string, or "0" for null, non-numeric or out-of-range input.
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
        /// Looks up the sanitized nid; if no row matches, the editor stays empty.
        /// </summary>
        private void upbind() {
            string sql;
            System.Data.DataTable dt;
            sql = ("select top 1 * from DB_News where newsid=" + SafeNumber(Request.QueryString["nid"]));
            dt = access.GreatDs(sql).Tables[0];
            if ((dt.Rows.Count == 0)) {
                return;
            }
            this.FCKeditor1.Value = dt.Rows[0]["newscontent"].ToString();
        }

        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string sql;
            if ((Request.QueryString["nid"] != null)) {
                // Doubling each single quote keeps the HTML inside the SQL string literal; for
                // example, it's becomes it''s.
                sql = ("update DB_News set newscontent=\'" 
                            + (FCKeditor1.Value.Replace("\'", "\'\'") 
                            + ("\' where newsid=" 
                            + (SafeNumber(Request.QueryString["nid"]) + ""))));
                access.DoSql(sql);
                Response.Write("<script language=\'javascript\'>alert(\'文章内容修改成功\');window.location.href=\'addnews0" +
                            "2.aspx?nid=" 
                            + (SafeNumber(Request.QueryString["nid"]) + "\';</script>"));
                Response.End();
            }
        }
    }
}
