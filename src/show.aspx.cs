namespace Selbenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using news.DAL;
	public class show : System.Web.UI.Page
	{
		protected string title,content,Lb_ClassId;
		protected string writer,Lb_Class;
		protected int aid,cid,hits;
		protected string news_more="";
		protected string de="";
		protected url urlFormat=new url();
		protected System.Web.UI.WebControls.DataGrid ClassDataGrid;
		
		protected int i=0;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
					copyright();
				this.news();
				morePrev();
				moreNext();
			}
		}
		
		protected System.Web.UI.WebControls.Label Label1;
		protected string Lb_Copyright;
		  private void copyright()
		  {
			DataTable dt=DA.dataTable("select * from Lb_Setup");
			Lb_Copyright=dt.Rows[0][5].ToString();
			Lb_Copyright+="<p><a href=http://www.newsportal.example target=_blank>Powered by selbenix</a>";	
			Label1.Text=Lb_Copyright;
	
		  }
		  private void Lb_Site(int cid)
		  {
			int nid=int.Parse(Request["nid"]+"");
			// Exactly the class of the loaded article is read. Column 0 of that row is passed to
			// ClassUrl.
			DataTable dt=DA.dataTable("select * from Lb_Class where C_Id="+cid+"");
			Lb_Class=dt.Rows[0]["C_Name"].ToString();
			Lb_ClassId=urlFormat.ClassUrl(Int32.Parse(dt.Rows[0][0].ToString()));
		  }
			private void news()
			{
			// Request["nid"]+"" turns a missing nid into "", so int.Parse throws for a missing or
			// non-numeric value. The article row must also exist, because Rows[0] is read.
			int nid=int.Parse(Request["nid"]+"");
			DataTable dt=DA.dataTable("select * from SelbeNix  where n_id="+nid+"");

			aid=int.Parse(dt.Rows[0][0].ToString());	
			title=dt.Rows[0]["n_title"].ToString();

			content=dt.Rows[0]["n_content"].ToString();
			// When n_ispic is not 0, the n_bpic image is placed before the content.
			if (int.Parse(dt.Rows[0]["n_ispic"].ToString())==0)
				content=dt.Rows[0]["n_content"].ToString();
			else
				content="<img src='"+dt.Rows[0]["n_bpic"].ToString()+"'><p></p>"+dt.Rows[0]["n_content"].ToString();
			writer=dt.Rows[0]["n_author"].ToString();
			// Column 2 is parsed as the hit count, and column 6 is copied unchanged into de.
			hits=int.Parse(dt.Rows[0][2].ToString());
			de=dt.Rows[0][6].ToString();
			// cid is read from the article before Lb_Site, which needs it to find the class row.
			cid=int.Parse(dt.Rows[0]["n_cid"].ToString());
			Lb_Site(cid);
		}
		public void list_related()
		{
			int nid=int.Parse(Request["nid"]+"");
			// The subquery limits results to the article's own class, so the current article can
			// appear in its own related list.
			DataTable dt=DA.dataTable("select top 8 * from Selbenix where n_check=1 and  n_cid in (select n_cid from selbenix where n_id = "+nid+") order by n_hit desc");
			foreach(DataRow r in dt.Rows)
			{
				Response.Write("·<a href="+urlFormat.NewsUrl(int.Parse(r[0].ToString()))+" target='_blank'>"+r[5]+"</a><br>");
			}
		}
		public void list_hot()
		{
			DataTable dt=DA.dataTable("select top 8 * from Selbenix where n_check=1 and n_hit>100 order by n_hit desc");
			foreach(DataRow r in dt.Rows)
			{
				Response.Write("·<a href="+urlFormat.NewsUrl(int.Parse(r[0].ToString()))+" target='_blank'>"+r[5]+"</a><br>");
				}
		}
		private void morePrev()
		{
			int nid=int.Parse(Request["nid"]+"");
			// The previous link is the largest checked n_id below nid, and the next link is the
			// smallest above it. For example, with checked ids 3, 7 and 9 and nid 7, the links go
			// to 3 and 9. news_more stays empty when neither exists.
			DataTable dt=DA.dataTable("select top 1 * from selbenix where n_check=1 and n_id<"+nid+" order by n_id desc");
			foreach(DataRow r in dt.Rows)
			{
				news_more=news_more+"　上一篇：<a href="+urlFormat.NewsUrl(int.Parse(r[0].ToString()))+" style='color:blue'>"+r["n_title"].ToString()+"</a><br>";
			}
		}
		private void moreNext()
		{
			int nid=int.Parse(Request["nid"]+"");
			DataTable dt=DA.dataTable("select top 1 * from selbenix where n_check=1 and n_id>"+nid+" order by n_id");
			foreach(DataRow r in dt.Rows)
			{
				news_more=news_more+"　下一篇：<a href="+urlFormat.NewsUrl(int.Parse(r[0].ToString()))+" style='color:blue'>"+r["n_title"].ToString()+"</a>";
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
