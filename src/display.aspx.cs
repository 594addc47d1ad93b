/*
 * Shows one guestbook entry chosen by the id query value, with replies beneath, and takes a new
 * visitor reply. On the first request readTitle sets the HTML-encoded title. When the page calls
 * show, it writes the entry, then the first reply named admin, then every reply whose name is
 * null, numbered from 1. Submit1_ServerClick stores a reply of up to 500 characters and sends the
 * browser back to the same entry by script.
 */
using System;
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
	///display 的摘要说明。
	/// </summary>
	public class display : System.Web.UI.Page
	{
		protected string title="";
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected OleDbDataReader dr1;
		protected OleDbDataReader rd;
		protected DataTable dt1;
		protected DataTable dt2;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				readTitle();
			}



		}

		/// <summary>
		/// Parsed afresh on each call. A missing or non-numeric id yields 0.
		/// </summary>
		private int RequestId()
		{
			int id=0;
			try { id=int.Parse(Request["id"]); } catch(Exception) {}
			return id;
		}

		private void readTitle()
		{
			rd=DA.dataReader("select * from lb_guestbook where id="+RequestId()+"");
			if(rd.Read())
			{
				title=Server.HtmlEncode(rd["title"].ToString());
			}
			rd.Close();
		}




		public void show() 
		{
			dr1=DA.dataReader("select * from lb_guestbook where id="+RequestId()+"");
			Response.Write("<table cellSpacing=0 cellPadding=0 width=600 align=center border=0>");
			if(dr1.Read())
			{
				Response.Write("<tr height=25 align=center><td class=title><b>标题："+Server.HtmlEncode(dr1["title"].ToString())+"</b></td></tr>");
				Response.Write("<tr height=25 align=center><td class=tdbg>姓名："+Server.HtmlEncode(dr1["name"].ToString())+"　email："+Server.HtmlEncode(dr1["email"].ToString())+"　发表于"+dr1["addtime"].ToString()+"</td></tr>");
				Response.Write("<tr><td class=tdbg height=100 align=top>&nbsp;&nbsp;"+dr1["content"].ToString()+"</td></tr>");
			}
			// Each reader is closed before dr1 is reassigned, so only one reader is open at a
			// time.
			dr1.Close();
			string sql="select * from lb_reply where body="+RequestId()+" and name='admin'";
			dr1=DA.dataReader(sql);
			// At most one admin reply is shown. The table closes after it whether or not one
			// exists.
			if(dr1.Read())
				Response.Write("<tr><td class=tdbg><span style='color:blue'>管理员回复: <br>"+dr1["huifu"]+"</spn></td></tr>");
			dr1.Close();

			Response.Write("</table>");

			dr1=DA.dataReader("select * from lb_reply where body="+RequestId()+" and name is null");
			Response.Write("<br><table cellSpacing=0 cellPadding=0 width=600 align=center border=0><tr><td>网友回复</td></tr></table>");
			// Numbers the visitor replies from 1, in the order the reader returns them.
			int i=1;
		while(dr1.Read())
			{
				Response.Write("<table cellSpacing=0 cellPadding=0 width=600 align=center border=0 style='table-layout:fixed;word-wrap:break-word;word-break:break-all'>");
				Response.Write("<TR><TD>"+i+"．"+Server.HtmlEncode(dr1["huifu"].ToString())+"("+dr1["replytime"]+")</a></TD></TR>");
				Response.Write("</table>");
				i++;
			}
			dr1.Close();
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
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			// Single quotes become spaces before the text is placed inside the quoted SQL literal.
			string word=Textbox3.Text.Trim().Replace("'"," ");
			// The length check runs after trimming and replacing quotes: 500 characters are
			// accepted and 501 rejected.
			if(word.Length>500)
				this.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('字数超过500字)！');location.href=('display.aspx?id="+RequestId()+"');</script>");
			else
			{
				// The client address is stored in lastip. The insert gives no name, leaving that
				// column to the table's default.
				string sql="insert into lb_reply(body,huifu,lastip)values("+RequestId()+",'"+word+"','"+Request.UserHostAddress.ToString()+"')";
				DA.executeSql(sql);
				// Both branches navigate by script to display.aspx, so refreshing afterwards does
				// not resubmit the form.
				this.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('添加成功！');location.href=('display.aspx?id="+RequestId()+"');</script>");
			}
		}
	}
	
}
