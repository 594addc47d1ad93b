/*
 * Lists every guestbook entry, newest first, in a paged DataGrid with a dropdown to jump to a
 * page. SelbeNix rebinds the grid and the page label. JpData fills the jump list from the
 * resulting PageCount, so it must follow SelbeNix. The paging buttons, the grid's pager event and
 * the dropdown each set CurrentPageIndex and then call SelbeNix. SelbeNix_Edit and ReplyCount are
 * public formatting helpers.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using news.DAL;
using news.app;

namespace Selbenix
{
	/// <summary> 
	///guest 的摘要说明。
	/// </summary>
	public class guest : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid SelbeNix_Article;
		protected System.Web.UI.WebControls.LinkButton b1;
		protected System.Web.UI.WebControls.LinkButton b2;
		protected System.Web.UI.WebControls.LinkButton b3;
		protected System.Web.UI.WebControls.LinkButton b4;
		protected System.Web.UI.WebControls.Label CurrentIndex1;
		protected System.Web.UI.WebControls.Label PageCount1;
		protected System.Web.UI.WebControls.Label CurrentPage;
		protected System.Web.UI.WebControls.DropDownList Lb_jp;
		protected OleDbDataReader dr1;
		protected OleDbDataReader rd;
		protected DataTable dt1;
		protected DataTable dt2;

		private void Page_Load(object sender, System.EventArgs e)
		{

			if (!this.Page.IsPostBack)
			{
				SelbeNix("def");
				JpData(-1);
			}

		}
		
		/*公用过程*/
		
		/*过程1：显示新闻标题*/
		private void SelbeNix(string ShowType)
		{  
			string ItemSQL="";
			// Only "def" sets a query. Any other value leaves ItemSQL empty.
			if(ShowType=="def")
				 ItemSQL="select * from lb_guestbook order by addtime desc";					
			try
			{
				dt1=DA.dataTable(ItemSQL);
				SelbeNix_Article.DataSource=dt1;
				SelbeNix_Article.DataBind();
				// Shows the 1-based page and the total: index 1 of 5 pages gives 第2页/共5页.
				CurrentPage.Text="第"+(SelbeNix_Article.CurrentPageIndex+1).ToString()+"页";
				CurrentPage.Text=CurrentPage.Text+"/共"+SelbeNix_Article.PageCount +"页";
			}
			catch(OleDbException e)
			{
				// An OleDbException is written into the page instead of failing it. Other
				// exceptions propagate.
				Response.Write(e.ToString());
			}
		}

		/// <summary>
		/// Items run from 1 to PageCount. def is the 1-based page to select, or -1 for none. A def
		/// missing from the list makes FindByValue return null and the assignment throw.
		/// </summary>
		private void JpData(int def)
		{
			ArrayList aList=new ArrayList();
			for(int i=1;i<SelbeNix_Article.PageCount+1;i++)
				aList.Add(i);
			Lb_jp.DataSource=aList;
			Lb_jp.DataBind();
			if(def!=-1)
				Lb_jp.Items.FindByValue(def.ToString()).Selected=true;
		}

		/*功能函数*/
		public string SelbeNix_Edit(object a,object b)
		{
			string title=a.ToString();
			// The title is HTML-encoded, and the id b goes into the display.aspx link as it
			// stands.
			string title3="<a href=display.aspx?id="+b.ToString()+" target=_blank>"+Server.HtmlEncode(title)+"</a>";
			return title3;
		}

		public string ReplyCount(object a)
		{
			// Counts the replies whose body equals entry id a and returns the count as text.
			string rep=APP.getInt("select count(*) from lb_reply where body="+a.ToString()+"").ToString();
			return rep;
		}


		/*分页功能单元*/
		public void PageButtonClick(object sender, System.EventArgs e) 
		{		
			string arg = ((LinkButton)sender).CommandArgument;
			switch (arg) 
			{ 
			
				case "next": 
					if(SelbeNix_Article.CurrentPageIndex < (SelbeNix_Article.PageCount - 1) )
						SelbeNix_Article.CurrentPageIndex += 1;
					break; 
				case "prev": 
					if(SelbeNix_Article.CurrentPageIndex > 0)
						SelbeNix_Article.CurrentPageIndex -= 1; 
					break; 
				case "last": 
					SelbeNix_Article.CurrentPageIndex = (SelbeNix_Article.PageCount - 1); 
					break; 
				case "first": 
					SelbeNix_Article.CurrentPageIndex = 0; 
					break; 
			}
            // The 1-based page is taken before rebinding so the jump list reselects it: index 0
            // gives 1.
            int a=SelbeNix_Article.CurrentPageIndex+1;
			SelbeNix("def");
			JpData(a);
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.SelbeNix_Article.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.SelbeNix_Article_PageIndexChanged);
			this.Lb_jp.SelectedIndexChanged += new System.EventHandler(this.Lb_jp_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void SelbeNix_Article_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.SelbeNix_Article.CurrentPageIndex=e.NewPageIndex;
			this.SelbeNix("def");
			
		}
		
		private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Dropdown text is 1-based, so one is subtracted for the grid. The jump list is not
			// rebuilt here.
			this.SelbeNix_Article.CurrentPageIndex=int.Parse(Lb_jp.SelectedItem.Text.Trim())-1;
			SelbeNix("def");
		}		
	}
}
