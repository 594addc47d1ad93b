/*
 * Generates static HTML pages from the selbenix table, one row per request, optionally limited to
 * the n_cid given as classid. Each request converts row nid through templet.Transformhtml. It then
 * redirects to itself with the next nid, by both a script and a meta refresh, until nid reaches
 * the row count.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using news.temp;
using news.DAL;

namespace Selbenix
{
	/// <summary>
	/// admin_runhtml 的摘要说明。
	/// </summary>
	public class admin_runhtml : System.Web.UI.Page
	{
		protected int cid;
		protected int nid;
		protected System.Data.OleDb.OleDbDataReader dr1;
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Data.DataTable dt1;
		protected System.Data.DataTable dt2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			news.app.APP.CheckCookies(1);
			// int.Parse throws on a value that is not a number; only a null or empty classid means
			// all classes.
			if(Request["classid"] == null || Request["classid"]=="")
				cid=-1;
			else
				cid= int.Parse(Request["classid"].ToString());
			if(Request["nid"] == null || Request["nid"]=="")
				nid=-1;
			else
				nid= int.Parse(Request["nid"].ToString());
			// nid is incremented before use, so a missing value starts at row 0. Example: with 3
			// rows the requests use 0, 1 and 2, and the request carrying nid=2 turns it into 3,
			// equal to the count, and reports completion.
			nid++;
			if(!this.IsPostBack)
			{				
				string sqlstr="";
				if(cid == -1)
					sqlstr="select * from selbenix";
				else
					sqlstr="select * from selbenix where n_cid="+cid+"";
				dt1=DA.dataTable(sqlstr);
				if(dt1.DefaultView.Count==0)
				{
					Response.Write ("<script>alert('没有数据!')</script>");
					Response.Write ("<script>javascript:location='admin_gethtml.aspx';</script>");
				}
				else if(nid == dt1.DefaultView.Count)
				{
					Response.Write("全部转换成功!");
				}
				else
				{
					int n;
					try
					{
						n=int.Parse(dt1.DefaultView[nid]["n_id"].ToString());
						// The show.aspx output for the row's n_id is written to the row's n_path
						// under this page's folder.
						templet.Transformhtml(templet.GetPath()+"/show.aspx?nid=" + n,Server.MapPath(".")+"/"+dt1.DefaultView[nid]["n_path"]+"");
						Response.Write("成功生成了1id="+dt1.DefaultView[nid]["n_id"]+"");
					}
					catch(Exception ex)
					{
						// A failed conversion only writes the exception; the loop still moves on
						// to the next row.
						Response.Write (ex.ToString());
					}
					Response.Write("<script>javascript:location='admin_runhtml.aspx?nid="+nid+"&classid="+cid+"';</script>");
					Response.Write ("<meta http-equiv=Refresh content='0; URL=admin_runhtml.aspx?nid="+nid+"&classid="+cid+"'>成功生成id:"+dt1.DefaultView[nid]["n_id"]+"的网页");
				}
				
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
