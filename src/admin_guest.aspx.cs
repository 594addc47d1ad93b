/*
 * Shows lb_guestbook entries in a paged DataGrid with the newest addtime first, and lets an admin
 * delete an entry along with its replies. The next/prev/first/last buttons, the dropdown and the
 * grid pager each set CurrentPageIndex and then rebind through SelbeNix("def"). Only the link
 * buttons also rebuild the dropdown through JpData. Link helpers build the display and reply
 * anchors for each row.
 */
namespace Selbenix {
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Data.OleDb;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Collections;

	public class admin_guest : System.Web.UI.Page {

		protected System.Web.UI.WebControls.DataGrid SelbeNix_Article;
		protected OleDbDataReader dr1;
		protected OleDbDataReader rd;
		protected DataTable dt1;
		protected DataTable dt2;
		protected System.Web.UI.WebControls.LinkButton b1;
		protected System.Web.UI.WebControls.LinkButton b2;
		protected System.Web.UI.WebControls.LinkButton b3;
		protected System.Web.UI.WebControls.LinkButton b4;
		protected System.Web.UI.WebControls.Label CurrentIndex1;
		protected System.Web.UI.WebControls.Label PageCount1;
		protected System.Web.UI.WebControls.Label CurrentPage;
		protected System.Web.UI.WebControls.DropDownList Lb_jp;
		private void Page_Load(object sender, System.EventArgs e) {
			news.app.APP.CheckCookies(1);
			if (!IsPostBack) {
				SelbeNix("def");
				JpData(-1);
			}
		}

		/// <summary>
		/// Rebuilds the dropdown with 1..PageCount. A value other than -1 must be a page in that
		/// range for FindByValue to find it.
		/// </summary>
		void JpData(int def) {
			ArrayList ol=new ArrayList();

			for (int i=1;i<SelbeNix_Article.PageCount+1;i++) {
				ol.Add(i);
			}
			Lb_jp.DataSource=ol;
			Lb_jp.DataBind();
			if(def != -1) Lb_jp.Items.FindByValue(def.ToString()).Selected=true;
		}

		/// <summary>
		/// Next and prev are clamped at the ends, and unknown arguments leave the index unchanged.
		/// The 1-based page is taken before rebinding so the rebuilt dropdown can select it.
		/// </summary>
		public void PageButtonClick(object sender, System.EventArgs e) {
			String arg=((LinkButton)sender).CommandArgument;
			switch (arg) {
				case "next":
					if (SelbeNix_Article.CurrentPageIndex <  (SelbeNix_Article.PageCount - 1)) {
						SelbeNix_Article.CurrentPageIndex += 1;
					}
					break;
				case "prev":
					if (SelbeNix_Article.CurrentPageIndex > 0) {
						SelbeNix_Article.CurrentPageIndex -= 1;
					}
					break;
				case "last":
					SelbeNix_Article.CurrentPageIndex =  (SelbeNix_Article.PageCount -1);
					break;
				case "first":
					SelbeNix_Article.CurrentPageIndex = 0;
					break;
			}
			int jp=SelbeNix_Article.CurrentPageIndex+1;
			SelbeNix("def");
			JpData(jp);
		}

		/// <summary>
		/// Only "def" builds a query, and every caller in this class passes "def". The page label
		/// has the form 第N页/共M页.
		/// </summary>
		private void SelbeNix(String ShowType) {
			String sql="";
			if (ShowType=="def") sql = "select * from lb_guestbook order by addtime desc";
			try {
				dt1=news.DAL.DA.dataTable(sql);
				SelbeNix_Article.DataSource=dt1;
				SelbeNix_Article.DataBind();
				CurrentPage.Text="第"+(SelbeNix_Article.CurrentPageIndex + 1)+"页";
				CurrentPage.Text=CurrentPage.Text+"/共"+SelbeNix_Article.PageCount+"页";
			}
			catch (OleDbException ex)
	{
				Response.Write(ex.ToString());
			}
		}

		/// <summary>
		/// Links to display.aspx in a new window. The id is inserted as given and the title is
		/// HTML-encoded.
		/// </summary>
		public  string SelbeNix_Edit(Object SelbeNixT, Object SelbeNixID)
	{
			String SelbeNixTitleT;
			String SelbeNixIDT;
			String linkT;
			SelbeNixTitleT = SelbeNixT.ToString();
			SelbeNixIDT=SelbeNixID.ToString();
			linkT="<a href=display.aspx?id="+SelbeNixIDT+ " target=_blank>"+Server.HtmlEncode(SelbeNixTitleT)+"</a>";
			return linkT;
		}
		/// <summary>
		/// Links to admin_reply.aspx for the given entry id, in a new window.
		/// </summary>
		public  string Link (Object sid)
		{
			string str1 = "<a href=admin_reply.aspx?id="+sid.ToString()+" target=_blank>回复</a>";
			return str1;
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
			this.SelbeNix_Article.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SelbeNix_Article_ItemCreated);
			this.SelbeNix_Article.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.SelbeNix_Article_PageIndexChanged);
			this.SelbeNix_Article.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Article_DeleteCommand);
			this.Lb_jp.SelectedIndexChanged += new System.EventHandler(this.Lb_jp_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Deletes the entry and then the lb_reply rows whose body equals the entry id. Success is
		/// reported whatever the number of affected rows, and the startup script reloads the page.
		/// </summary>
		private void SelbeNix_Article_DeleteCommand(object source, DataGridCommandEventArgs e) {
			int DelNewsID=int.Parse(SelbeNix_Article.DataKeys[e.Item.ItemIndex].ToString());
			String sql="delete from lb_guestbook WHERE id = "+DelNewsID+"";
			String reply="delete from lb_reply where body="+DelNewsID;
			news.DAL.DA.executeSql(sql);
			news.DAL.DA.executeSql(reply);
			this.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('删除成功');location.href=('admin_guest.aspx');</script>");
		}

		/// <summary>
		/// Cell 3 must contain the delete LinkButton as its first control.
		/// </summary>
		private void SelbeNix_Article_ItemCreated(object sender, DataGridItemEventArgs e) {
			if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem) || e.Item.ItemType.Equals(ListItemType.EditItem)) {
				TableCell tc;
				tc=e.Item.Cells[3];
				LinkButton LbDelBtt=(LinkButton) tc.Controls[0];
				LbDelBtt.Attributes.Add ("onclick","return confirm('确定删除选定记录吗?')");
				LbDelBtt.Text="删除";
			}
		}

		/// <summary>
		/// Converts the 1-based page text to an index and rebinds without rebuilding the dropdown.
		/// </summary>
		private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e) {
			SelbeNix_Article.CurrentPageIndex = int.Parse(Lb_jp.SelectedItem.Text.Trim()) - 1;
			SelbeNix("def");
		}

		private void SelbeNix_Article_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
			SelbeNix_Article.CurrentPageIndex = e.NewPageIndex;
			SelbeNix("def");
		}


	}
}
