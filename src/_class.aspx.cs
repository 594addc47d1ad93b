/*
 * Shows the checked news items of one category, chosen by the classid query value, in a paged
 * DataGrid with a dropdown for jumping to a page. Side lists, such as categories, hot, recommended
 * and latest items, are written straight into the response. Every request reads the user cookie
 * and the category name. The first request binds the grid and then fills the jump list, which
 * needs the grid's PageCount. The paging handlers set CurrentPageIndex before calling ClassData,
 * because ClassData rebinds the grid from scratch. The search button redirects to search.aspx.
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
using System.Data.SqlClient;
using news.DAL;
using news.app;

namespace Selbenix
{
	/// <summary> 
	///_class 的摘要说明。
	/// </summary>
	public class _class : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid ClassDataGrid;
		protected System.Web.UI.WebControls.LinkButton btnFirst;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.Label CurrentIndex1;
		protected System.Web.UI.WebControls.Label PageCount1;
		protected System.Web.UI.WebControls.Label CurrentPage;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
		protected System.Web.UI.WebControls.DropDownList LoginTime;
		protected System.Web.UI.HtmlControls.HtmlInputText username;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.WebControls.DropDownList ddl_className;
		protected System.Web.UI.WebControls.TextBox keyWord;
		protected System.Web.UI.WebControls.Button Submit;
		protected string Lb_title;
		protected string LbUserName;
		protected System.Web.UI.WebControls.DropDownList Lb_jp;
		protected string Lb_classname;
		protected string LbUserGrade;
		protected System.Web.UI.WebControls.LinkButton b1;
		protected System.Web.UI.WebControls.LinkButton b2;
		protected System.Web.UI.WebControls.LinkButton b3;
		protected System.Web.UI.WebControls.LinkButton b4;
		/// <summary>
		/// Running cell count for leftViewClass. It starts at 0 on each page instance, so a second
		/// call in the same request carries on from the first call's count.
		/// </summary>
		protected int i=0;
		protected string Type;
		protected url urlFormat = new url();
		protected System.Web.UI.WebControls.Label News_Error;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if (APP.UserInfo!=null)
			{
				// The cookie must carry both username and grade keys, since ToString on a missing
				// value throws.
				HttpCookie aCookies=APP.UserInfo;
				LbUserName=aCookies.Values["username"].ToString();
				LbUserGrade=aCookies.Values["grade"].ToString();
			}
			// Runs on every request, postbacks included, because Lb_classname is a plain field
			// that is not kept between requests.
			ClassName();
			if (!this.Page.IsPostBack)
			{
				// The button posts back only when the client-side checkSearchEmpty returns true. A
				// false result cancels the click.
				Submit.Attributes.Add("OnClick","return checkSearchEmpty();");	
				ClassData();
				JpData(-1);
			}
		}
		
		/// <summary>
		/// Fills the jump list with 1 to PageCount, so it must run after the grid is bound. def is
		/// a 1-based page to preselect, or -1 for none. Example: with 3 pages the items are 1, 2,
		/// 3, and def 2 selects the second item. A def not in the list makes FindByValue return
		/// null and the assignment throw.
		/// </summary>
		private void JpData(int def)
		{
			ArrayList aList=new ArrayList();
			for(int i=1;i<ClassDataGrid.PageCount+1;i++)
				aList.Add(i);
			Lb_jp.DataSource=aList;
			Lb_jp.DataBind();
			if(def!=-1)
				Lb_jp.Items.FindByValue(def.ToString()).Selected=true;
		}
		public string Format(object a)
		{
			string text = APP.Format(APP.ParseTags(a.ToString()));
			return text;
		}

		/// <summary>
		/// Turns a bound id value into a news link address. The value must parse as an int.
		/// </summary>
		public string Format2(object a)
		{
			string address = urlFormat.NewsUrl( int.Parse(a.ToString() ) );
			return address;
		}

		
		
	   /// <summary>
	   /// Only checked rows (n_check=1) of the requested category are listed, newest first.
	   /// </summary>
	   private void ClassData()
	   {
		    int cid=0;
		    // An absent or non-numeric classid leaves cid at 0.
		    try { cid=int.Parse(Request["classid"]); } catch(Exception) {}
			DataTable classdt = DA.dataTable("select * from SelbeNix where n_check=1 and  n_cid="+cid+" order by n_date desc ");
		    ClassDataGrid.DataSource =classdt;
		    ClassDataGrid.DataBind();
		    // The label shows the 1-based page and the total: index 0 of 4 pages gives 第1页/共4页.
		    CurrentPage.Text="第"+(ClassDataGrid.CurrentPageIndex+1).ToString()+"页";
			CurrentPage.Text=CurrentPage.Text+"/共"+ClassDataGrid.PageCount +"页";
		 }
	   private void ClassName()
	   {
		   int id=0;
		   try { id=int.Parse(Request["classid"]); } catch(Exception) {}
		   DataTable dt=DA.dataTable("select * from Lb_Class where c_id="+id+"");
		   // Column 1 of the first matching row becomes the category name. With no match,
		   // Lb_classname stays null.
		   if(dt.Rows.Count>0)
			   Lb_classname=dt.Rows[0][1].ToString();
	   }


		/// <summary>
		/// Writes two categories per table row. When i%2==0 after a cell, the row is closed and a
		/// new one opened, so 3 categories give rows of 2 and 1 cells.
		/// </summary>
		public void leftViewClass()
		{					
			DataTable classdt = DA.dataTable("select * from Lb_Class");
			
			Response.Write("<tr>");
			foreach(DataRow TempDataRow in classdt.Rows)
			{
				Response.Write("<TD><IMG height=11 src='pic/index_left1.gif' width=11 border=0>" + "<a href=" + urlFormat.ClassUrl( int.Parse( TempDataRow["c_id"].ToString() )  ) + ">" + TempDataRow[1] + "</a></TD>" );
				i++;
				if (i%2==0)
				{
					Response.Write("</tr><tr>");
				}
			}
			Response.Write("</tr>");
		}

		/*======================================================
					最新热点新闻列表
		========================================================*/
		public void list_hot()
		{

			// Only checked items with more than 100 hits, at most 8, highest count first.
			DataTable hotnewsdt = DA.dataTable("select top 8 * from Selbenix where n_check=1 and n_hit>100 order by n_hit desc");
			foreach(DataRow TempDataRow in hotnewsdt.Rows)
			{
				Response.Write("·<a href=" + urlFormat.NewsUrl( int.Parse( TempDataRow["n_id"].ToString() )  ) + " target='_blank'>" + TempDataRow["n_title"] + "</a><br>");
			}
		}

		/*======================================================
					新闻推荐
		========================================================*/
		public void list_commend()
		{

			DataTable commendnewsdt = DA.dataTable("select top 8 * from Selbenix where n_check=1 and  n_commend=1 order by n_date desc");
			foreach(DataRow TempDataRow in commendnewsdt.Rows)
			{
				// Column 5 supplies the link text here by position, where list_hot reads n_title
				// by name.
				Response.Write("·<a href=" + urlFormat.NewsUrl( int.Parse( TempDataRow["n_id"].ToString() )  ) + " target='_blank'>" + TempDataRow[5] + "</a><br>");
			}
		}
		
		/*======================================================
					最新更新新闻列表
		========================================================*/
		public void list_news()
		{
			DataTable newsdt = DA.dataTable("select top 8 * from Selbenix where n_check=1 order by n_date desc");
			foreach(DataRow TempDataRow in newsdt.Rows)
			{
				Response.Write("·<a href="+ urlFormat.NewsUrl( int.Parse( TempDataRow["n_id"].ToString() )  ) + " target='_blank'>" + TempDataRow[5] + "</a><br>");
			}
		}

		public string Link(object a)
		{
			DataTable linkdt=DA.dataTable("select n_title from SelbeNix where n_id="+a.ToString()+"");
			// Rows[0] is read without a count check, so a must be numeric and must match a row.
			string title="<a href="+ urlFormat.NewsUrl( int.Parse( a.ToString() )  ) +" target=_blank>"+linkdt.Rows[0][0].ToString()+"</a>";
			return title;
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
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Lb_jp.SelectedIndexChanged += new System.EventHandler(this.Lb_jp_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void ClassDataGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.ClassDataGrid.CurrentPageIndex=e.NewPageIndex;
			this.ClassDataGrid.DataBind();
		}
		
		public void PageButtonClick(object sender, System.EventArgs e) 
		{		
			// CommandArgument picks the move. next and prev stop at the ends, and an unknown value
			// leaves the index as it is but still rebinds.
			string arg = ((LinkButton)sender).CommandArgument;
			switch (arg) 
			{ 
			
				case "next": 
					if(ClassDataGrid.CurrentPageIndex < (ClassDataGrid.PageCount - 1) )
						ClassDataGrid.CurrentPageIndex += 1;
					break; 
				case "prev": 
					if(ClassDataGrid.CurrentPageIndex > 0)
						ClassDataGrid.CurrentPageIndex -= 1; 
					break; 
				case "last": 
					ClassDataGrid.CurrentPageIndex = (ClassDataGrid.PageCount - 1); 
					break; 
				case "first": 
					ClassDataGrid.CurrentPageIndex = 0; 
					break; 
			}
			// The new 1-based page is taken so the rebuilt jump list preselects it: index 2 gives
			// 3.
			int a=ClassDataGrid.CurrentPageIndex+1;
			ClassData();
			JpData(a);
		}
		
		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			if(Request.Cookies["UserInfo"]==null)
			{
				Response.Redirect("index.aspx");
			}
			else
			{
				HttpCookie aCookies=Request.Cookies["UserInfo"];
				// An expiry in the past, sent back on the response, makes the browser drop
				// UserInfo.
				aCookies.Expires=System.DateTime.Now.AddDays(-10);
				this.Response.Cookies.Add(aCookies);
				Response.Redirect("index.aspx");
			}
		}
		//检索处理  开始

		private void Submit_Click(object sender, System.EventArgs e)
		{
			string	key=keyWord.Text.Trim();
			Type=ddl_className.SelectedItem.Value.Trim();
			// Only the keyword is URL-encoded. The category value goes into the query string as it
			// stands.
			Response.Redirect("search.aspx?type="+Type+"&key="+Server.UrlEncode(key)+"");
		}
		//检索处理  完

		private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list text is 1-based and the grid index 0-based, so choosing 3 sets index 2.
			this.ClassDataGrid.CurrentPageIndex=int.Parse(Lb_jp.SelectedItem.Text.Trim())-1;
			ClassData();
		}

	}
}
