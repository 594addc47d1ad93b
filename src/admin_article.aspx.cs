/*
 * Lists approved articles (n_check=1) in a paged grid, either all of them by descending id or
 * those whose title contains a keyword by descending date. SelbeNix rebuilds the query and rebinds
 * the grid on every page change, so each paging handler sets CurrentPageIndex first and then calls
 * it. Session["search"] is set by Submit_Click and from then on makes paging use the keyword
 * query. JpData refills the page-jump list after a rebind, and deleting a row runs a DELETE by its
 * grid key and then reloads the page through a client-side redirect.
 */
namespace Selbenix
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class admin_article : Page
    {
        protected Button Submit;
        protected DataTable dt1;
        protected DataTable dt2;
        protected DataSet ds;
        protected OleDbDataReader dr1;
        protected DataGrid SelbeNix_Article;
        protected OleDbDataReader rd;
        protected LinkButton b1;
        protected LinkButton b2;
        protected LinkButton b3;
        protected LinkButton b4;
        protected Label CurrentIndex1;
        protected Label PageCount1;
        protected Label CurrentPage;
        protected RequiredFieldValidator required1;
        protected TextBox keyword;
        protected string strSql;
        protected DropDownList Lb_jp;

        private void InitializeComponent()
        {
            this.Submit.Click += new EventHandler(this.Submit_Click);
            this.SelbeNix_Article.ItemCreated += new DataGridItemEventHandler(this.SelbeNix_Article_ItemCreated);
            this.SelbeNix_Article.PageIndexChanged += new DataGridPageChangedEventHandler(this.SelbeNix_Article_PageIndexChanged);
            this.SelbeNix_Article.DeleteCommand += new DataGridCommandEventHandler(this.SelbeNix_Article_DeleteCommand);
            this.Lb_jp.SelectedIndexChanged += new EventHandler(this.Lb_jp_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Fills Lb_jp with 1 to PageCount, e.g. PageCount 3 gives items 1, 2 and 3; def is a
        /// 1-based page to preselect, and -1 leaves the default selection. It runs after the grid
        /// is bound so that PageCount matches the current data.
        /// </summary>
        private void JpData(int def)
        {
            ArrayList list = new ArrayList();
            for (int i = 1; i < (this.SelbeNix_Article.PageCount + 1); i++)
            {
                list.Add(i);
            }
            this.Lb_jp.DataSource = list;
            this.Lb_jp.DataBind();
            if (def != -1)
            {
                this.Lb_jp.Items.FindByValue(def.ToString()).Selected = true;
            }
        }

        /// <summary>
        /// Parses the value to int, reads C_Name from the first matching Lb_Class row, and returns
        /// an empty string when no row matches; the reader is closed before returning.
        /// </summary>
        public string SelbeNix_Class(object asObj)
        {
            string name = "";
            int cid = int.Parse(asObj.ToString());
            this.rd = news.DAL.DA.dataReader("select * from Lb_Class where C_Id=" + cid + "");
            if (this.rd.Read())
            {
                name = this.rd["C_Name"].ToString();
            }
            this.rd.Close();
            return name;
        }

        /// <summary>
        /// Links to show.aspx for the article in a new window; the title is HTML-encoded so markup
        /// in it shows as text.
        /// </summary>
        public string SelbeNix_Edit(object sTitle, object n_id)
        {
            string title = sTitle.ToString();
            return ("<a href=show.aspx?nid=" + n_id.ToString() + " target=_blank>" + base.Server.HtmlEncode(title) + "</a>");
        }

        private void SelbeNix(string ShowType)
        {
            if (ShowType == "def")
            {
                this.strSql = "select * from SelbeNix where n_check=1 order by n_id desc";
            }
            else
            {
                // A missing keyword becomes an empty string, giving the pattern '%%', which
                // matches every approved title; quotes are doubled to stay inside the literal.
                string keyword = (base.Request["keyword"] ?? "").Replace("'", "''");
                this.strSql = "select * from SelbeNix where n_title like '%" + keyword + "%' and n_check=1 order by n_date desc";
            }
            try
            {
                this.dt1 = news.DAL.DA.dataTable(this.strSql);
                this.SelbeNix_Article.DataSource = this.dt1;
                this.SelbeNix_Article.DataBind();
                // Written after DataBind so PageCount is current; the label gets the 1-based
                // current page and then the total page count appended.
                this.CurrentPage.Text = "第" + (this.SelbeNix_Article.CurrentPageIndex + 1).ToString() + "页";
                this.CurrentPage.Text = this.CurrentPage.Text + "/共" + this.SelbeNix_Article.PageCount.ToString() + "页";
            }
            catch (OleDbException exception)
            {
                // Only OleDbException is caught, and its full text is written into the response;
                // other exceptions propagate.
                base.Response.Write(exception.ToString());
            }
        }

        private void SelbeNix_Article_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // DataKeys holds one key per row of the page shown, so ItemIndex picks the n_id of the
            // clicked row.
            int nid = int.Parse(this.SelbeNix_Article.DataKeys[e.Item.ItemIndex].ToString());
            string strSql = "delete from SelbeNix WHERE n_id = " + nid + "";
            news.DAL.DA.executeSql(strSql);
            // The script alerts and then reloads admin_article.aspx, which binds in default mode
            // on the fresh request.
            this.Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('删除成功');location.href=('admin_article.aspx');</script>");
        }

        private void SelbeNix_Article_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.EditItem))
            {
                // The first control of the sixth cell is taken as the delete LinkButton; the
                // confirm result decides whether the click posts back.
                TableCell cell = e.Item.Cells[5];
                LinkButton control = (LinkButton) cell.Controls[0];
                control.Attributes.Add("onclick", "return confirm('确定删除选定记录吗?')");
                control.Text = "删除";
            }
        }

        private void SelbeNix_Article_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The grid keeps the new index but needs a rebind, so the query runs again in the mode
            // stored in the session.
            this.SelbeNix_Article.CurrentPageIndex = e.NewPageIndex;
            if (this.Session["search"] == null)
            {
                this.SelbeNix("def");
            }
            else
            {
                this.SelbeNix("search");
            }
        }

        private void Lb_jp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is a 1-based page number, e.g. "4" sets index 3.
            this.SelbeNix_Article.CurrentPageIndex = int.Parse(this.Lb_jp.SelectedItem.Text.Trim()) - 1;
            this.SelbeNix(this.Session["search"] == null ? "def" : "search");
        }

        public string Link(object n_id)
        {
            // type=1 makes the edit page return here after saving.
            string str = "<a href=admin_articledit.aspx?nid=" + n_id.ToString() + "&type=1>修改</a>";
            return str;
        }

        public void PageButtonClick(object sender, EventArgs e)
        {
            string arg = ((LinkButton) sender).CommandArgument;
            switch (arg)
            {
                case "next":
                    // next and prev are clamped to the valid range, e.g. at index 2 with PageCount
                    // 3, next leaves the index at 2.
                    if (this.SelbeNix_Article.CurrentPageIndex < (this.SelbeNix_Article.PageCount - 1))
                    {
                        this.SelbeNix_Article.CurrentPageIndex++;
                    }
                    break;

                case "prev":
                    if (this.SelbeNix_Article.CurrentPageIndex > 0)
                    {
                        this.SelbeNix_Article.CurrentPageIndex--;
                    }
                    break;

                case "last":
                    this.SelbeNix_Article.CurrentPageIndex = this.SelbeNix_Article.PageCount - 1;
                    break;

                case "first":
                    this.SelbeNix_Article.CurrentPageIndex = 0;
                    break;
            }
            // def is taken before rebinding and passed to JpData so the drop-down shows the page
            // just chosen.
            int def = this.SelbeNix_Article.CurrentPageIndex + 1;
            this.SelbeNix(this.Session["search"] == null ? "def" : "search");
            this.JpData(def);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Called with 2 on every request, postbacks included, before any data is loaded.
            news.app.APP.CheckCookies(2);
            if (!this.Page.IsPostBack)
            {
                this.SelbeNix("def");
                this.JpData(-1);
            }
        }

        private void Submit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                // The flag switches later paging to the keyword query for the rest of the session;
                // paging restarts at the first page.
                this.Session["search"] = "ok";
                this.SelbeNix_Article.CurrentPageIndex = 0;
                this.SelbeNix("search");
                this.JpData(-1);
            }
        }
    }
}
