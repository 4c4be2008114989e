/*
 * Adds or edits one DB_Vote row, depending on whether vid is in the query string, after the
 * Adminlogin session check. On first load with vid, upbind copies the row into the vote, time1,
 * time2 and isselect fields. On submit, one update for that id or one insert is built from the
 * fields, then an alert shows and the browser returns to vote.aspx.
 */
namespace ASP {
    using System;


    public class priretra_title_vote_add : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

        protected System.Web.UI.HtmlControls.HtmlInputText vote;

        protected System.Web.UI.HtmlControls.HtmlInputText time1;

        protected System.Web.UI.HtmlControls.HtmlInputText time2;

        protected System.Web.UI.WebControls.CheckBox isselect;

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
            // The client-side CheckFrm function decides whether the button posts back.
            this.ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            if (((this.IsPostBack == false) 
                        && (Request.QueryString["vid"] != null))) {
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
        /// Looks up the sanitized vid; if no row matches, the fields stay empty. The cast needs
        /// isselect to hold a boolean, since DBNull would throw InvalidCastException.
        /// </summary>
        private void upbind() {
            string sql;
            System.Data.DataTable dt;
            sql = ("select * from DB_Vote where voteid=" + SafeNumber(Request.QueryString["vid"]));
            dt = access.GreatDs(sql).Tables[0];
            if ((dt.Rows.Count > 0)) {
                this.vote.Value = dt.Rows[0]["vote"].ToString();
                this.time1.Value = dt.Rows[0]["time1"].ToString();
                this.time2.Value = dt.Rows[0]["time2"].ToString();
                this.isselect.Checked = ((bool)(dt.Rows[0]["isselect"]));
            }
        }

        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string sql;
            // Only the presence of vid chooses update over insert. A non-numeric vid becomes
            // voteid 0 through SafeNumber.
            if ((Request.QueryString["vid"] != null)) {
                // The dates are written as quoted text exactly as entered, and isselect
                // concatenates as "True" or "False".
                sql = ("update DB_Vote set vote=\'" 
                            + re.replace(this.vote.Value) 
                            + "\',time1=\'" 
                            + re.replace(this.time1.Value) 
                            + "\',time2=\'" 
                            + re.replace(this.time2.Value) 
                            + "\',isselect=" 
                            + this.isselect.Checked 
                            + " where voteid=" 
                            + SafeNumber(Request.QueryString["vid"]) 
                            + "");
                access.DoSql(sql);
                Response.Write("<script language=\'javascript\'>alert(\'在线调查修改成功！\');window.location.href=\'v" +
                            "ote.aspx\';</script>");
                Response.End();
            }
            else {
                // The insert lists no id column, and both branches end on the vote list.
                sql = ("insert into DB_Vote (vote,time1,time2,isselect) values (\'" 
                            + re.replace(this.vote.Value) 
                            + "\',\'" 
                            + re.replace(this.time1.Value) 
                            + "\',\'" 
                            + re.replace(this.time2.Value) 
                            + "\'," 
                            + this.isselect.Checked 
                            + ")");
                access.DoSql(sql);
                Response.Write("<script language=\'javascript\'>alert(\'在线调查添加成功！\');window.location.href=\'v" +
                            "ote.aspx\';</script>");
                Response.End();
            }
        }
    }
}
