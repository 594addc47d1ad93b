/*
 * Shows a guestbook entry with its replies and lets the administrator write or change the single
 * admin reply. ReplyId reads the id query value, and every lb_reply query filters on body equal to
 * that id. Admin rows have the name 'admin' and visitor rows have a null name. Page_Load checks
 * APP.CheckCookies(1) and prefills the text box from any existing admin reply. show renders the
 * entry, that reply and the numbered visitor replies as HTML. Submit1 updates the admin row if one
 * exists and inserts it otherwise.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using news.DAL;
using news.app;
namespace Selbenix
{
	/// <summary>
	/// admin_reply 的摘要说明。
	/// </summary>
	public class admin_reply : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;

		protected System.Data.OleDb.OleDbDataReader dr1;
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Data.DataTable dt1;
		protected System.Data.DataTable dt2;

		private int ReplyId()
		{
			int id;
			// TryParse leaves id at 0 when the value is missing or not a number, so such requests
			// query body=0.
			int.TryParse(Request["id"], out id);
			return id;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			APP.CheckCookies(1);
			if(!this.IsPostBack)
			{
				dr1=DA.dataReader("select * from lb_reply where body="+ReplyId()+" and name='admin'");
				if(dr1.Read())
				{
					// The reader is closed before APP.getString runs its own query.
					dr1.Close();
					// iif(isnull(huifu),'',huifu) turns a null reply into an empty string; the
					// stored <br> tags then become line breaks for editing.
					this.Textbox3.Text=APP.getString("select iif(isnull(huifu),'',huifu)  from lb_reply where  body="+ReplyId()+" and name='admin'");
					this.Textbox3.Text=this.Textbox3.Text.Replace("<br>","\r\n");
				}
				else
					dr1.Close();
			}
		}

		public void show()
		{
			dr1=DA.dataReader("select * from lb_guestbook where id="+ReplyId()+"");
			Response.Write("<table cellSpacing=0 cellPadding=0 style='BORDER-COLLAPSE: collapse' width=600 align=center border=1>");
			if(dr1.Read())
			{
				Response.Write("<tr height=25><td class=title><b>标题："+Server.HtmlEncode(dr1["title"].ToString())+"</b></td></tr>");
				Response.Write("<tr height=25><td class=tdbg>姓名："+Server.HtmlEncode(dr1["name"].ToString())+"　email"+Server.HtmlEncode(dr1["email"].ToString())+"　发表于"+dr1["addtime"]+"</td></tr>");
				// Content and the admin reply are written without encoding, so stored markup such
				// as <br> renders; title, name and email are encoded.
				Response.Write("<tr><td class=tdbg>内容："+dr1["content"]+"</td></tr>");
			}
			dr1.Close();
			string sqlstr="";
			sqlstr="select * from lb_reply where body="+ReplyId()+" and name='admin'";
			dr1=DA.dataReader(sqlstr);
			if(dr1.Read())
				Response.Write("<tr><td><span style='color:blue'>管理员回复: <br>"+dr1["huifu"]+"</spn></td></tr>");
			dr1.Close();
			
			Response.Write("</table>");
			Response.Write("<br><table cellSpacing=0 cellPadding=0 width=600 align=center border=0><tr><td>网友回复</td></tr></table>");
			dr1=DA.dataReader("select * from lb_reply where body="+ReplyId()+" and name is null" );
			// Visitor replies are numbered from 1 in the order the reader returns them.
			int i=1;
			while(dr1.Read())
			{
				Response.Write("<table cellSpacing=0 cellPadding=0 width=600 align=center border=0>");
				Response.Write ("<TR><TD>"+i+"．"+Server.HtmlEncode(dr1["huifu"].ToString())+"("+dr1["replytime"]+")</a></TD></TR>");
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
				// Line breaks become <br> to match how show renders the reply, and single quotes
				// become spaces so the text can sit inside the SQL literal.
				string huifu=Textbox3.Text.Trim().Replace("\r\n","<br>").Replace("'"," ");
				string sqlstr="";
			    sqlstr="select * from lb_reply where body="+ReplyId()+" and name='admin'";
				dr1=DA.dataReader(sqlstr);
				if(dr1.Read())
				{
					// An existing admin row gets the new text and the current server time; the
					// reader is closed before the update runs.
					sqlstr="update lb_reply set huifu='"+huifu+"',replytime='"+System.DateTime.Now.ToString()+"' where  body="+ReplyId()+" and name='admin'";
					dr1.Close();
					DA.executeSql(sqlstr);
					this.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('修改成功！');location.href=('admin_reply.aspx?id="+ReplyId()+"');</script>");
				}
				else
				{
					dr1.Close();
					// A new admin row also records the poster's address from
					// Request.UserHostAddress.
					sqlstr="insert into lb_reply(name,body,huifu,lastip)values('admin',"+ReplyId()+",'"+huifu+"','"+Request.UserHostAddress.ToString()+"')";
					DA.executeSql(sqlstr);
					// The startup script reloads this page with the same id, so the text box shows
					// the saved reply.
					this.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('添加成功！');location.href=('admin_reply.aspx?id="+ReplyId()+"');</script>");
				}
		}
	}
}
