/*
 * Lists DB_Vote rows in a paged GridView with custom first, previous, next and last buttons and a
 * page drop-down. Rows can be deleted one at a time through the vid and action query values, or in
 * bulk through the checked rows. On first load GridViewBind fills the grid and pager, then Bind
 * handles any delete request and redirects to vote.aspx. Each paging handler sets PageIndex and
 * calls GridViewBind again, which reloads the whole table.
 */
namespace ASP {
    using System;
    
    
    public class priretra_title_vote : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected System.Web.UI.WebControls.GridView GridView1;
        
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        
        protected System.Web.UI.WebControls.Label LblRecordCount;

        protected System.Web.UI.WebControls.Label LblCurrentIndex;
        
        protected System.Web.UI.WebControls.Label LblPageCount;
        
        protected System.Web.UI.WebControls.LinkButton btnFirst;
        
        protected System.Web.UI.WebControls.LinkButton btnPrev;
        
        protected System.Web.UI.WebControls.LinkButton btnNext;
        
        protected System.Web.UI.WebControls.LinkButton btnLast;
        
        protected System.Web.UI.WebControls.DropDownList ddlCurrentPage;

        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e) {
            if ((Session["Adminlogin"] == null)) {
                Response.Write("<script language=javascript>window.top.location.href=\'../login.aspx\';</script>");
                Response.End();
            }
            // The client-side CheckSelect(true,'del') decides whether the delete button posts
            // back.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(true,\'del\');";
            if ((IsPostBack == false)) {
                GridViewBind("");
                Bind();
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
        /// Acts only when both vid and action are present. Any action other than del still
        /// redirects to the list without changing anything.
        /// </summary>
        private void Bind() {
            if (((Request.QueryString["vid"] != null) 
                        && (Request.QueryString["action"] != null))) {
                string sql;
                if ((Request.QueryString["action"] == "del")) {
                    sql = ("delete from DB_Vote where voteid=" 
                                + (SafeNumber(Request.QueryString["vid"]) + ""));
                    access.DoSql(sql);
                }
                Response.Write("<script language=\'javascript\'>window.location.href=\'vote.aspx\';</script>");
                Response.End();
            }
        }
        
        private void GridViewBind(string Sqlsort) {
            string sql;
            System.Data.DataTable cdt;
            sql = "select * from DB_Vote";
            cdt = access.GreatDs(sql).Tables[0];
            GridView1.DataSource = cdt.DefaultView;
            GridView1.DataBind();
            // Labels show 1-based page numbers, while PageIndex is zero-based.
            LblCurrentIndex.Text = ("当前第 " + ((GridView1.PageIndex + 1) + "页"));
            LblPageCount.Text = ("共 " + (GridView1.PageCount + "页"));
            LblRecordCount.Text = ("总计 " + (cdt.Rows.Count + "个记录"));
            // An empty table hides the whole pager and all labels. A single page hides only the
            // four buttons.
            if ((cdt.Rows.Count == 0)) {
                this.btnFirst.Visible = false;
                this.btnPrev.Visible = false;
                this.btnNext.Visible = false;
                this.btnLast.Visible = false;
                this.LblCurrentIndex.Visible = false;
                this.LblPageCount.Visible = false;
                this.LblRecordCount.Visible = false;
            }
            else {
                if ((GridView1.PageCount == 1)) {
                    this.btnFirst.Visible = false;
                    this.btnPrev.Visible = false;
                    this.btnNext.Visible = false;
                    this.btnLast.Visible = false;
                }
            }
            // Each button's CommandName carries a 1-based target page, and PagerButtonClick
            // subtracts 1. For example, on the third page of five (PageIndex 2), Prev is "2", Next
            // is "4" and Last is "5". On the first page Prev is "1", which stays put.
            this.btnFirst.CommandName = "1";
            this.btnPrev.CommandName = ((GridView1.PageIndex == 0) 
                        ? "1" 
                        : GridView1.PageIndex.ToString());
            this.btnNext.CommandName = ((GridView1.PageCount == 1) 
                        ? GridView1.PageCount.ToString() 
                        : (GridView1.PageIndex + 2).ToString());
            this.btnLast.CommandName = GridView1.PageCount.ToString();
            // The drop-down is rebuilt on every bind with 1..PageCount. Its zero-based index lines
            // up with PageIndex.
            this.ddlCurrentPage.Items.Clear();
            for (int i = 1; (i <= GridView1.PageCount); i = (i + 1)) {
                this.ddlCurrentPage.Items.Add(i.ToString());
            }
            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }
        
        /// <summary>
        /// All four pager LinkButtons share this handler.
        /// </summary>
        protected void PagerButtonClick(object sender, System.EventArgs e) {
            GridView1.PageIndex = (System.Convert.ToInt32(((System.Web.UI.WebControls.LinkButton)(sender)).CommandName) - 1);
            GridViewBind("");
        }
        
        /// <summary>
        /// Only header and data rows that contain CheckBox1 are touched. Data rows get a hover
        /// highlight, and the header checkbox toggles all rows through SelectAll.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
            if (((e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Header) 
                        || (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow))) {
                System.Web.UI.WebControls.CheckBox chkSelect;
                chkSelect = ((System.Web.UI.WebControls.CheckBox)(e.Row.FindControl("CheckBox1")));
                if ((chkSelect != null)) {
                    if ((e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)) {
                        // onmouseout restores the row's inline background as it was at bind time,
                        // which is empty if none was set.
                        e.Row.Attributes.Add("onmouseout", ("this.style.backgroundColor=\"" 
                                        + (e.Row.Style["BACKGROUND-COLOR"] + "\"")));
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else {
                        if ((e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Header)) {
                            chkSelect.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
					// Hides the sixth cell, so each handled row needs at least six cells or the
					// indexer throws.
					e.Row.Cells[5].Visible=false;
                }
            }
        }
        
        protected void GridView1_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e) {
            string Sqlsort;
            Sqlsort = "select * from DB_Vote";
            GridViewBind(Sqlsort);
        }
        
        protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e) {
            // The selected index is zero-based like PageIndex, so it can be assigned directly.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }
        
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string sql;
            // Only rows on the current page are visited, so only boxes checked there are deleted.
            // Each row is deleted by its DataKeys value.
            for (int i = 0; (i <= (GridView1.Rows.Count - 1)); i = (i + 1)) {
                System.Web.UI.WebControls.CheckBox cb;
                cb = ((System.Web.UI.WebControls.CheckBox)(GridView1.Rows[i].FindControl("CheckBox1")));
                if (cb.Checked) {
                    sql = ("DELETE FROM DB_Vote where voteid=" 
                                + (GridView1.DataKeys[i].Value + ""));
                    access.DoSql(sql);
                }
            }
            // The redirect reloads the list, which starts again on the first page.
            Response.Write("<script language=javascript>window.location.href=\'vote.aspx\';</script>");
            Response.End();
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
