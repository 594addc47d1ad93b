/*
 * Builds the home page. Each request loads a script name and code from the first Lb_Setup row.
 * Public list methods, called while the page renders, write HTML straight into the response:
 * category links, picture news, hot, recommended and latest news, the board text, recent guestbook
 * titles, link logos and per-category news boxes. The news lists each stop at 8 rows. The fields
 * i, j and p count cells for row breaks, so their counts carry across repeated calls within one
 * request. The search button redirects to search.aspx with the chosen type and the encoded
 * keyword.
 */
using System;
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
	///index 的摘要说明。
	/// </summary>
	public class index : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddl_className;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.Button Submit;
		protected string Type;
		protected System.Web.UI.WebControls.TextBox keyWord;
		/// <summary>
		/// Cell counters: i for leftViewClass, j for list_link and p for list_index. list_picNews
		/// uses its own local i.
		/// </summary>
		protected int i=0;
		protected int j=0;
		protected int k=0;
		protected int p=0;
		protected string Lb_scriptCode;
		protected string Lb_scriptName;
		protected url urlFormat = new url();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			Submit.Attributes.Add("OnClick","return checkSearchEmpty();");	
			// Sits outside the IsPostBack check, so it runs on postbacks too. The two script
			// fields are not kept between requests.
			Lb_Setup();
		}
		
		private void Lb_Setup()
		{
			DataTable scriptdt = DA.dataTable("select * from Lb_Setup");
			// Rows[0] needs Lb_Setup to hold at least one row, or this line throws.
			Lb_scriptName=scriptdt.Rows[0]["S_ScriptName"].ToString();
			Lb_scriptCode=scriptdt.Rows[0]["S_ScriptCode"].ToString();
		}
		public void leftViewClass()
		{					
			DataTable classdt = DA.dataTable("select * from Lb_Class");
			
			Response.Write("<tr>");
			foreach(DataRow TempDataRow in classdt.Rows)
			{
				// Two categories per row: after each second cell, i%2==0 starts a new row.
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
					热点图片新闻列表
		========================================================*/
		public void list_picNews()
		{
			// This local i hides the field. A row break follows every eighth cell, so the top 8
			// pictures share one row, each followed by a spacer cell.
			int i=0;
			DataTable pnewsdt = DA.dataTable("select top 8 * from Selbenix where n_check=1 and n_ispic=1 order by n_date desc");
			Response.Write("<tr>");
			foreach(DataRow TempDataRow in pnewsdt.Rows)
			{
				Response.Write("<td>");
				Response.Write("<TABLE cellSpacing=0 cellPadding=0 border=0 bgcolor=#FFFFFF>");
				Response.Write("<TBODY>");
				Response.Write("<TR>");
				Response.Write("<TD class=BgImgP colSpan=2>"+ "<A href=" + urlFormat.NewsUrl( int.Parse( TempDataRow["n_id"].ToString() )  ) + " target='_blank'>"+ "<IMG alt='" + TempDataRow["n_title"].ToString()+ "' src='" + TempDataRow["n_spic"].ToString() + "'  border='0'></A></TD>");
				Response.Write("</TR>");
				Response.Write("</TBODY>");
                Response.Write("</TABLE>");
				Response.Write("</td>");
				Response.Write("<td>&nbsp;</td>");
				i++;
				if (i % 8 ==0)
					Response.Write ("</tr><tr>");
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
				Response.Write("·<a href="+ urlFormat.NewsUrl( int.Parse( TempDataRow["n_id"].ToString() )  ) + " target='_blank'>" + TempDataRow["n_title"] + "</a><br>");
			}
		}
		/*======================================================
					公告栏
		========================================================*/
		public void list_board()
		{

			DataTable boarddt=DA.dataTable("select S_Board from Lb_Setup");
			// The board text from the first row is written without encoding, so any markup in it
			// renders.
			Response.Write(boarddt.Rows[0][0].ToString());
		}

		/*======================================================
					留言板
		========================================================*/
		public void list_guest()
		{
			DataTable transdt=DA.dataTable("select top 8 * from lb_guestbook  order by addtime desc");
			foreach(DataRow TempDataRow in transdt.Rows)
				Response.Write("·<a href=guest.aspx target='_blank'>"+Server.HtmlEncode(TempDataRow[ "title"].ToString())+"</a><br>");
		}

		/*======================================================
					连接LOGO
		========================================================*/
		public void list_link()
		{
			
			DataTable dt=DA.dataTable("select * from Lb_Links");
			Response.Write("<tr>");
			foreach(DataRow TempDataRow in dt.Rows)
			{
				// Columns by position: 3 is the link target, 1 the image source and 2 the alt
				// text. j%5 gives five 88x31 logos per row.
				Response.Write("<TD><a href='" + TempDataRow[3] +"' target='_blank'><img width='88' border='0' height='31' src='" + TempDataRow[1] + "' alt='" + TempDataRow[2] + "'></a></TD>");
				j++;
				if (j%5==0)
				{
				Response.Write("</tr><tr>");
				}
			}
			Response.Write("</tr>");
		}

		/*======================================================
					新闻推荐
		========================================================*/
		public void list_commend()
		{

			DataTable commendnewsdt = DA.dataTable("select top 8 * from Selbenix where n_check=1 and  n_commend=1 order by n_date desc");
			foreach(DataRow TempDataRow in commendnewsdt.Rows)
			{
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
				Response.Write("·<a href=" + urlFormat.NewsUrl( int.Parse( TempDataRow["n_id"].ToString() )  ) + " target='_blank'>" + TempDataRow[5] + "</a><br>");
			}
		}
		/*======================================================
					首页新闻列表
		========================================================*/

		public void list_index()
		{

			string lbclass_SQL = "SELECT * FROM Lb_Class";
			// The adapters get unopened connections. Fill opens and closes each connection itself.
			OleDbDataAdapter lbclass_ADO = new OleDbDataAdapter(  lbclass_SQL, new OleDbConnection(DA.strConn) );
			
			DataSet ds = new DataSet();
			

			lbclass_ADO.Fill(ds, "lbClass");

			// mid(n_title,1,20) supplies up to 20 leading characters as title for the box links.
			// Only checked rows with n_index=1 are loaded, newest first.
			string selbenix_SQL = "SELECT mid(n_title,1,20) AS title,n_id,n_cid,n_hit,n_commend,n_index,n_title,n_date,n_check,n_path from SelbeNix where n_check=1 and n_index=1 order by n_date desc";
			OleDbDataAdapter selbenix_ADO = new OleDbDataAdapter(  selbenix_SQL, new OleDbConnection(DA.strConn) );

			selbenix_ADO.Fill(ds, "selbeNix");  //添加到同一个DataSet， 在不同的table

			//关联的表和列 
			ds.Relations.Add("myrelation",ds.Tables["lbClass"].Columns["C_Id"],ds.Tables["selbeNix"].Columns["n_cid"]);
			Response.Write("<div class=mframe><table cellSpacing='0' cellPadding=0  border='0' width='100%'><tbody><tr>");
			foreach(DataRow  row1 in ds.Tables["lbClass"].Rows)   //列类别
			{
                // Uses myrelation, from Lb_Class.C_Id to SelbeNix.n_cid, to collect this
                // category's loaded news rows.
                DataRow[]  news_array= row1.GetChildRows("myrelation");
				
				Response.Write("<td valign=top>");
				Response.Write("<table cellSpacing='0' cellPadding=0 width='100%'   style='table-layout:fixed;word-wrap:break-word;word-break:break-all'><TR>");
				Response.Write("<TD class='tl'></td><TD class='tm'><span class='tt'>" + row1["C_Name"] + "</span></td><td class='tr'></td>");
				Response.Write("</tr>");
				// At most 8 links per category box, fewer when the category has fewer.
				for(int i=0;i<news_array.Length && i<8;i++)
				{
					Response.Write("<tr><TD class='ml'></td><td  class='mm'>·" + "<a href=" + urlFormat.NewsUrl( int.Parse( news_array[i]["n_id"].ToString() )  ) + " target='_blank'>" + news_array[i]["title"].ToString() + "</a></td><td   class='mr'></td></tr>");
				}
				Response.Write("<tr><td class='bl'></td><td class='bm'></td><td class='br'></td></tr></table></td><td width=1% ><td>");
				// After every second box, p%2==0 ends the row, so four categories give two rows of
				// two.
				p++;
				if (p%2==0)
				{
					Response.Write ("</tr><tr><tr><td height=10></td><tr>");
				} 		
			}

				Response.Write("</TD></tr></tbody></table><div>");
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//检索处理 开始

		private void Submit_Click(object sender, System.EventArgs e)
		{
			string	key=keyWord.Text.Trim();
			Type=ddl_className.SelectedItem.Value.Trim();
			// Only the keyword is URL-encoded. The type value is passed as it stands.
			Response.Redirect("search.aspx?type="+Type+"&key="+Server.UrlEncode(key)+"");
		}
		//检索处理  完
	}
}
