/*
 * Shows the SelbeNix news rows whose n_check is 0 in a paged DataGrid, and lets an admin search
 * them by title, approve a row by setting n_check to 1, or delete it. On first load Page_Load
 * binds the default list and then fills the page-jump dropdown. Every paging path sets
 * CurrentPageIndex first and then rebinds through Lb_CheckNews. Lb_CheckNews picks the default or
 * the search query from Session["seaCheckNews"], which Submit_Click sets, so once a search is
 * made, later paging in that session keeps using it. JpData reads PageCount, so it is only correct
 * after a bind.
 */
namespace Selbenix {
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Data.OleDb;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Collections;

	public class admin_checknews : System.Web.UI.Page {
		protected Conn conn = new Conn();
		protected DataGrid SelbeNix_Check;
		protected OleDbDataReader rd;
		protected System.Web.UI.WebControls.TextBox keyword;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.WebControls.RequiredFieldValidator required1;
		protected String strSql;
		protected System.Web.UI.WebControls.LinkButton b1;
		protected System.Web.UI.WebControls.LinkButton b2;
		protected System.Web.UI.WebControls.LinkButton b3;
		protected System.Web.UI.WebControls.LinkButton b4;
		protected System.Web.UI.WebControls.Label CurrentIndex1;
		protected System.Web.UI.WebControls.Label PageCount1;
		protected System.Web.UI.WebControls.Label CurrentPage;
		protected System.Web.UI.WebControls.DropDownList Lb_jp;

		protected System.Data.DataSet ds;
		private void Page_Load(object sender, System.EventArgs e) {
			conn.CheckCookies(2);
			if (!IsPostBack) {

				Lb_CheckNews("def");
				JpData(-1);
			}
		}

		/// <summary>
		/// "def" selects the unchecked rows by descending n_id. Any other value builds a title
		/// search instead: it reads keyword from the request, treats a missing value as empty, and
		/// doubles single quotes so that O'Neil becomes O''Neil inside the literal. That search
		/// sorts by n_date. The grid binds at whatever CurrentPageIndex the caller has already set.
		/// </summary>
		void Lb_CheckNews(String ShowType) {
			if (ShowType == "def")
				strSql = "select * from SelbeNix where n_check=0 order by n_id desc";
			else {
				String titlename = (Request["keyword"] ?? "").Replace("'", "''");
				strSql="select * from SelbeNix where n_title like '%" + titlename + "%' and n_check=0 order by n_date desc";
			}

			// An OleDbException is written into the response. The finally block closes the
			// connection whether or not the query succeeded.
			try {
				conn.DBopen();
				ds =  conn.CreateDataSet(strSql, "SelbeNix");
				SelbeNix_Check.DataSource = ds;
				SelbeNix_Check.DataBind();
				// With index 0 of 3 pages the label becomes 第1页/共3页.
				CurrentPage.Text = "第" + (SelbeNix_Check.CurrentPageIndex + 1) + "页";
				CurrentPage.Text=CurrentPage.Text + "/共" + SelbeNix_Check.PageCount + "页";
			}

			catch (OleDbException ex){
				Response.Write(ex.ToString());
			}
			finally{
				conn.DBclose();
			}

		}

		/// <summary>
		/// Rebuilds the dropdown with 1..PageCount, so PageCount 3 gives 1, 2, 3. Passing -1 leaves
		/// the default selection. Any other value must be a page number in that range, because
		/// FindByValue has to find an item for it.
		/// </summary>
		void JpData(int def) {
			ArrayList ol=new ArrayList();

			for (int i=1;i<SelbeNix_Check.PageCount+1;i++) {
				ol.Add(i);
			}
			Lb_jp.DataSource=ol;
			Lb_jp.DataBind();
			if(def != -1) Lb_jp.Items.FindByValue(def.ToString()).Selected=true;
		}

		/// <summary>
		/// Returns an anchor to admin_articledit.aspx. The id is passed through conn.ChangeToInt
		/// before it goes into the URL, and the title is HTML-encoded.
		/// </summary>
		public string SelbeNix_Edit(object SelbeNixT, object SelbeNixID) {
			String SelbeNixTitleT;
			int SelbeNixIDT;
			String linkT;
			SelbeNixTitleT = SelbeNixT.ToString();
			SelbeNixIDT = conn.ChangeToInt(SelbeNixID.ToString());
			linkT="<a href=admin_articledit.aspx?nid=" + SelbeNixIDT + "&type=2>" + Server.HtmlEncode(SelbeNixTitleT) + "</a>";
			return linkT;
		}

		/// <summary>
		/// Looks up the category name for one category id, returning an empty string when no
		/// Lb_Class row matches. The connection is opened and closed on each call, so binding a row
		/// costs one query.
		/// </summary>
		public string SelbeNix_Class(object SelbeNix_cid) {
			conn.DBopen();
			int cid = conn.ChangeToInt(SelbeNix_cid.ToString());
			rd = conn.ExecuteOleDbDataReader("select * from Lb_Class where C_Id=" + cid + "");
			String name=rd.Read() ? rd["C_Name"].ToString() : "";
			rd.Close();
			conn.DBclose();
			return name;
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e) {
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		///<summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		///</summary>
		private void InitializeComponent() {
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Lb_jp.SelectedIndexChanged += new System.EventHandler(this.Lb_jp_SelectedIndexChanged);
			this.SelbeNix_Check.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SelbeNix_Check_ItemCreated);
			this.SelbeNix_Check.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Check_ItemCommand);
			this.SelbeNix_Check.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.SelbeNix_Check_PageIndexChanged);
			this.SelbeNix_Check.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Check_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Uses the page index chosen by the grid's own pager, then rebinds with whichever query
		/// the session selects.
		/// </summary>
		private void SelbeNix_Check_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
			SelbeNix_Check.CurrentPageIndex = e.NewPageIndex;
			if (Session["seaCheckNews"]==null) Lb_CheckNews("def");
			else Lb_CheckNews("search");
		}

		/// <summary>
		/// Next and prev are clamped, so with PageCount 5 and index 4, next stays at 4. Any unknown
		/// argument leaves the index unchanged.
		/// </summary>
		public void PageButtonClick(object sender, System.EventArgs e) {
			String arg=((LinkButton)sender).CommandArgument;
			switch (arg) {
				case "next":
					if (SelbeNix_Check.CurrentPageIndex < (SelbeNix_Check.PageCount - 1)) {
						SelbeNix_Check.CurrentPageIndex += 1;
					}
					break;
				case "prev":
					if (SelbeNix_Check.CurrentPageIndex > 0) {
						SelbeNix_Check.CurrentPageIndex -= 1;
					}
					break;
				case "last":
					SelbeNix_Check.CurrentPageIndex =  (SelbeNix_Check.PageCount - 1);
					break;
				case "first":
					SelbeNix_Check.CurrentPageIndex = 0;
					break;
			}
			// The 1-based page is captured before rebinding so that JpData can reselect it in the
			// rebuilt dropdown.
			int jp = SelbeNix_Check.CurrentPageIndex + 1;
			Lb_CheckNews(Session["seaCheckNews"]==null ? "def" : "search");
			JpData(jp);
		}

		/// <summary>
		/// DataKeys at the clicked row's index gives that row's key. Both outcomes send an alert
		/// and reload this page.
		/// </summary>
		private void SelbeNix_Check_DeleteCommand(object source, DataGridCommandEventArgs e) {
			try {
				conn.DBopen();
				int DelNewsID=conn.ChangeToInt(SelbeNix_Check.DataKeys[e.Item.ItemIndex].ToString());
				String sql="delete from SelbeNix WHERE n_id = "+DelNewsID+"";
				int RunResult = conn.ExecuteSql(sql);
				if (RunResult>0) conn.alert("删除成功","admin_checknews.aspx");
				else  conn.alert("删除失败","admin_checknews.aspx");
			}
			catch (OleDbException ex){
				Response.Write(ex.ToString());
			}
			finally{
				conn.DBclose();
			}
		}

		/// <summary>
		/// Only "pass" is acted on. DataGrid also raises ItemCommand for other commands such as
		/// Delete, and those fall through with no effect here.
		/// </summary>
		private void SelbeNix_Check_ItemCommand(object source, DataGridCommandEventArgs e) {
			switch (e.CommandName) {
				case "pass":
					try {
						conn.DBopen();
						int ComNewsID=conn.ChangeToInt(SelbeNix_Check.DataKeys[e.Item.ItemIndex].ToString());
						String sql="update SelbeNix set n_check=1 WHERE n_id = "+ComNewsID+"";
						int RunResult = conn.ExecuteSql(sql);
						if (RunResult>0) conn.alert("审核通过","admin_checknews.aspx");
						else  conn.alert("审核失败","admin_checknews.aspx");
					}
					catch (OleDbException ex){
						Response.Write(ex.ToString());
					}
					finally{
						conn.DBclose();
					}
					break;
			}
		}

		/// <summary>
		/// IsValid is false when required1 fails, so an empty keyword does not start a search. The
		/// index resets to 0 because the results may have fewer pages than the current index.
		/// </summary>
		private void Submit_Click(object sender, System.EventArgs e) {
			if (this.IsValid) {
				Session["seaCheckNews"]="ok";
				SelbeNix_Check.CurrentPageIndex = 0;
				Lb_CheckNews("search");
				JpData(-1);
			}
		}

		/// <summary>
		/// The dropdown text is a 1-based page number. JpData is not called, so the items and the
		/// selection stay as they are.
		/// </summary>
		private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e) {
			SelbeNix_Check.CurrentPageIndex = int.Parse(Lb_jp.SelectedItem.Text.Trim()) - 1;
			Lb_CheckNews(Session["seaCheckNews"]==null ? "def" : "search");
		}

		/// <summary>
		/// Only data rows are handled; header and footer rows are skipped. Cell 4 must hold the
		/// delete LinkButton as its first control for the cast to work, and cancelling the confirm
		/// stops the postback.
		/// </summary>
		private void SelbeNix_Check_ItemCreated(object sender, DataGridItemEventArgs e) {
			if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem) || e.Item.ItemType.Equals(ListItemType.EditItem)) {
				TableCell tc;
				tc=e.Item.Cells[4];
				LinkButton LbDelBtt=(LinkButton) tc.Controls[0];
				LbDelBtt.Attributes.Add ("onclick","return confirm('确定删除选定记录吗?')");
				LbDelBtt.Text="删除";
			}
		}
	}
}
