/*
 * Search results page with sidebar helpers. On the first request ClassData selects SelbeNix rows
 * whose title (type "0") or content (any other type) contains the query-string key. It binds them
 * to ClassDataGrid and writes the page label. JpData then fills the jump list Lb_jp with page
 * numbers. Paging by link buttons or by the jump list sets CurrentPageIndex and then calls
 * ClassData again, because a DataGrid's data source is not kept between requests. Submit only
 * redirects to search.aspx with type and key in the query string. The public list methods write
 * HTML straight into the response when the markup calls them.
 */
namespace Selbenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using news.DAL;

	public class search : System.Web.UI.Page
	{
		protected string Lb_title,Lb_classname;
		protected url urlFormat=new url();
		protected string LbUserName,Type,LbUserGrade;
		
		protected System.Web.UI.WebControls.DataGrid ClassDataGrid;
		protected System.Web.UI.WebControls.Label seaResult;
		protected System.Web.UI.WebControls.DropDownList LoginTime;
		protected System.Web.UI.HtmlControls.HtmlInputText username;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
		protected System.Web.UI.WebControls.DropDownList ddl_className;
		protected System.Web.UI.WebControls.TextBox keyWord;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.WebControls.LinkButton b1;
		protected System.Web.UI.WebControls.LinkButton b2;
		protected System.Web.UI.WebControls.LinkButton b3;
		protected System.Web.UI.WebControls.LinkButton b4;
		protected System.Web.UI.WebControls.Label CurrentIndex1;
		protected System.Web.UI.WebControls.Label PageCount1;
		
		
		/// <summary>
		/// i is a field, so leftViewClass keeps counting from it if it is called more than once in
		/// a request.
		/// </summary>
		protected int i=0;
		protected System.Web.UI.WebControls.Label CurrentPage;
		protected System.Web.UI.WebControls.DropDownList Lb_jp;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// checkSearchEmpty() on the client can cancel the submit.
			Submit.Attributes.Add("OnClick","return checkSearchEmpty();");
				// Without a UserInfo cookie, LbUserName and LbUserGrade stay null.
				if(news.app.APP.UserInfo!=null)
				{
				HttpCookie cookie=news.app.APP.UserInfo;
				LbUserName=cookie.Values["username"].ToString();
				LbUserGrade=cookie.Values["grade"].ToString();
				}
				if(!Page.IsPostBack)
				{
					ClassData();
					 JpData(-1);
				}
		}
		  /// <summary>
		  /// Builds the 1-based page list 1..PageCount from the grid as last bound. def is a page
		  /// number to select, and -1 selects nothing. For example, PageCount 3 gives the items 1,
		  /// 2, 3, and def 2 selects "2". Any other def must be in that list, or FindByValue
		  /// returns null and the selection throws.
		  /// </summary>
		  private void JpData(int def)
		  {
		   System.Collections.ArrayList list=new System.Collections.ArrayList();
		   for(int i=1;i<ClassDataGrid.PageCount+1;i++)
		   {
			list.Add(i);
		   }
		   Lb_jp.DataSource=list;
		   Lb_jp.DataBind();
		   if(def!=-1)
		   {
			Lb_jp.Items.FindByValue(def.ToString()).Selected=true;   
		   }
		  }
		private void ClassData()
		{
			// Appending "" turns a missing key into an empty string, which gives LIKE '%%' and
			// matches every row. Quotes are doubled to keep the key inside the literal.
			string key=(Request["key"]+"").Replace("'","''");
			string sql="";
			// Only the exact value "0" searches titles; a missing or any other type searches
			// content.
			if(Request["type"]=="0")
				sql="select * from SelbeNix where n_title like '%"+key+"%' order by n_date desc";
			else
				sql="select * from SelbeNix where n_content like '%"+key+"%' order by n_date desc";
			DataTable dt=DA.dataTable(sql);
			ClassDataGrid.DataSource=dt;
			ClassDataGrid.DataBind();

			//CurrentPage是当前页数为[%=ClassDataGrid.CurrentPageIndex + 1%] 页
			//PageCount是总页数，共[%=ClassDataGrid.PageCount%] 页
			CurrentPage.Text="第"+(ClassDataGrid.CurrentPageIndex+1)+"页";
			CurrentPage.Text=CurrentPage.Text+"/共"+ClassDataGrid.PageCount+"页";
		}
		public string Format2(object a)
		{
			string f=urlFormat.NewsUrl(int.Parse(a.ToString()));
			return f;
		}
		public string Link(object a)
		{		
			// One query runs per call, and the id must exist, because Rows[0] is read without a
			// check.
			DataTable dt=DA.dataTable("select n_title from SelbeNix where n_id="+a+"");
			string f;
			f="<a href="+urlFormat.NewsUrl(int.Parse(a.ToString()))+"  target=_blank>"+dt.Rows[0][0]+"</a>";
			return f;
		}
		public void leftViewClass()
		{
			DataTable dt;
			dt=DA.dataTable("select * from Lb_Class");
			Response.Write("<tr>");
			foreach(DataRow r in dt.Rows)
			{
				// r[1] is used as the class name text.
				Response.Write("<TD><IMG height=11 src='pic/index_left1.gif' width=11 border=0><a href="+urlFormat.ClassUrl(int.Parse(r["c_id"].ToString()))+">"+r[1]+"</a></TD>");
				i=i+1;
				// Each second cell closes the row and opens a new one. For example, five classes
				// write row breaks after cells 2 and 4. With an even count the final row is left
				// empty.
				if (i%2==0)//为偶数时换行
				{
					Response.Write("</tr><tr>");
				}
			}
			Response.Write("</tr>");
		}
		public void list_hot()
		{
			DataTable dt;
		
			// Returns at most eight checked articles with more than 100 hits, most-read first.
			dt=DA.dataTable("select top 8 * from Selbenix where n_check=1 and n_hit>100 order by n_hit desc");
			foreach(DataRow r in dt.Rows)
			{
	Response.Write("·<a href="+urlFormat.NewsUrl(int.Parse(r["n_id"].ToString()))+" target='_blank'>"+r["n_title"]+"</a><br>");
}


		}
		public void list_commend()
		{
			DataTable dt=DA.dataTable("select top 8 * from Selbenix where n_check=1 and  n_commend=1 order by n_date desc");
			foreach(DataRow r in dt.Rows)
			{
				// Column 5 of each row is written as the link text, as in list_news.
				Response.Write("·<a href="+urlFormat.NewsUrl(int.Parse(r["n_id"].ToString()))+" target='_blank'>"+r[5]+"</a><br>");
			}
		}
		public string Format(object a)
		{
			string f=news.app.APP.Format(news.app.APP.ParseTags(a.ToString()));
			return f;
		}
		public void list_news()
		{
			DataTable dt=DA.dataTable("select top 8 * from Selbenix where n_check=1 order by n_date desc");
			foreach(DataRow r in dt.Rows)
			{
				Response.Write("·<a href="+urlFormat.NewsUrl(int.Parse(r["n_id"].ToString()))+" target='_blank'>"+r[5]+"</a><br>");
			}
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
			ClassDataGrid.CurrentPageIndex = e.NewPageIndex;
			ClassDataGrid.DataBind();	
		}

		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			if(Request.Cookies["UserInfo"]==null)
				Response.Redirect("index.aspx");
			else
			{
				HttpCookie cookie=Request.Cookies["UserInfo"];
				// Sending UserInfo back with an expiry ten days in the past makes the browser drop
				// it. Both branches end at index.aspx.
				cookie.Expires=System.DateTime.Now.AddDays(-10);
				Response.Cookies.Add(cookie);
				Response.Redirect("index.aspx");
			}
		}

		private void Submit_Click(object sender, System.EventArgs e)
		{
			string Key=keyWord.Text.Trim();//检查键
			Type=ddl_className.SelectedItem.Value.Trim();
			// The key is URL-encoded so spaces and '&' survive in the query string. The redirected
			// request runs ClassData with it.
			Response.Redirect("search.aspx?type="+Type+"&key="+Server.UrlEncode(Key)+"");
		}
		public void PageButtonClick(object sender,EventArgs e)
		{
		// The CommandArgument values handled are next, prev, last and first. Any other value
		// leaves the index unchanged and only rebinds.
		String arg=((LinkButton)sender).CommandArgument;
			
		switch (arg)
		{

			case "next":
			// next stops at PageCount-1 and prev stops at 0. For example, with PageCount 3 and
			// index 2, next leaves the index at 2.
			if (ClassDataGrid.CurrentPageIndex < ClassDataGrid.PageCount -1)
				ClassDataGrid.CurrentPageIndex += 1;
			break;

			case "prev":
			if (ClassDataGrid.CurrentPageIndex > 0)
				ClassDataGrid.CurrentPageIndex -= 1;
			break;

			case "last":
			ClassDataGrid.CurrentPageIndex = ClassDataGrid.PageCount -1;
			break;

			case "first":
			ClassDataGrid.CurrentPageIndex = 0;
			break;

			}
		// The 1-based page is saved before rebinding. JpData runs after ClassData, so the list
		// reflects the fresh PageCount and selects the current page.
		int index=ClassDataGrid.CurrentPageIndex+1;
		ClassData();
		JpData(index);
		}

		private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The jump list text is a 1-based page number, so 1 is subtracted. The list itself is
			// not rebuilt here and keeps the user's choice.
			ClassDataGrid.CurrentPageIndex=int.Parse(Lb_jp.SelectedItem.Text.Trim())-1;
			ClassData();
		}
	}
}
