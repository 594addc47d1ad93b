using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace Selbenix
{
	/// <summary>
	/// admin_setup 的摘要说明。
	/// </summary>
	public class admin_setup : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox LbNew_Title;
		protected System.Web.UI.WebControls.TextBox LbNew_Url;
		protected System.Web.UI.WebControls.TextBox LbNew_Logo;
		protected System.Web.UI.WebControls.TextBox LbNew_Banner;
		protected System.Web.UI.WebControls.TextBox LbNew_Copyright;
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Web.UI.WebControls.RequiredFieldValidator required5;
		protected System.Web.UI.WebControls.RegularExpressionValidator regular5;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.WebControls.RequiredFieldValidator required1;
		protected System.Web.UI.WebControls.RegularExpressionValidator regular1;
		protected System.Web.UI.WebControls.RequiredFieldValidator required2;
		protected System.Web.UI.WebControls.RegularExpressionValidator regular2;
		protected System.Web.UI.WebControls.RequiredFieldValidator required3;
		protected System.Web.UI.WebControls.RegularExpressionValidator regular3;
		protected System.Web.UI.WebControls.RequiredFieldValidator required4;
		protected System.Web.UI.WebControls.RegularExpressionValidator regular4;
		protected System.Web.UI.WebControls.RequiredFieldValidator CheckBody;
		protected System.Web.UI.WebControls.TextBox LbNew_Board;
		protected System.Web.UI.WebControls.TextBox LbNew_Script;
		protected System.Web.UI.WebControls.TextBox SelbeNix_SciptName;
		protected System.Web.UI.WebControls.RequiredFieldValidator CheckScriptName;
		protected System.Web.UI.WebControls.RequiredFieldValidator CheckScript;
		protected System.Data.DataSet ds;
		protected Conn conn=new Conn();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 验证文件级权限 开始
			conn.CheckCookies(3);		// 3表示是管理员，2表示是普通用户
			// 验证文件级权限 结束
			if (!this.IsPostBack)
				LbNew_Default();
		}
		private void LbSetupUpdate()
		{
			
			try 
			{
				conn.DBopen();
                // Quotes are doubled in each value so it stays inside its SQL literal.
                string Set_Title = LbNew_Title.Text.ToString().Replace("'","''");
				string Set_Url = LbNew_Url.Text.ToString().Replace("'","''");
				string Set_Logo = LbNew_Logo.Text.ToString().Replace("'","''");
				string Set_Banner = LbNew_Banner.Text.ToString().Replace("'","''");
                string Set_Copyright = LbNew_Copyright.Text.ToString().Replace("\r\n","<br>").Replace("'","''");
				string Set_Board = LbNew_Board.Text.ToString().Replace("\r\n","<br>").Replace("'","''");
				// The update has no WHERE clause, so every Lb_Setup row receives these values; the
				// page expects a single row.
				string SqlStr = "update Lb_Setup set S_Title='" + Set_Title
					+ "',S_Url='" + Set_Url + "',S_Logo='"+Set_Logo+"',S_Banner='"+Set_Banner+"',S_Copyright='"
					+ Set_Copyright + "',S_Board='"+Set_Board+"'";
				// Zero from ExecuteSql selects the failure message.
				int i = conn.ExecuteSql(SqlStr);
				if (i > 0)
					conn.alert("修改成功","admin_setup.aspx");
                else
					conn.alert("修改失败","admin_setup.aspx");
			}
			catch (OleDbException e) 
			{
				// The exception text is written to the response, and the finally block still
				// closes the connection.
				Response.Write(e.ToString());
			}
			finally
			{
				conn.DBclose();
			}
		}

		private void  LbNew_Default()
		{
			try 
			{
				conn.DBopen();
				rd = conn.ExecuteOleDbDataReader("select * from Lb_Setup");
				// HasRows guards the single Read, and only the first row is shown. With no rows
				// the boxes stay empty and a message is written instead.
				if (rd.HasRows) 
				{
					rd.Read();
					LbNew_Title.Text = rd["S_Title"].ToString();
					LbNew_Url.Text = rd["S_Url"].ToString();
					LbNew_Logo.Text= rd["S_Logo"].ToString();
					LbNew_Banner.Text=rd["S_Banner"].ToString();
					// Reverses the <br> replacement done on save.
					LbNew_Copyright.Text = rd["S_Copyright"].ToString().Replace("<br>","\r\n");
					LbNew_Board.Text = rd["S_Board"].ToString().Replace("<br>","\r\n");
				}
				else	
					Response.Write("暂时还没有记录");
			}
			catch(OleDbException e)
			{
				Response.Write(e.ToString());
			}
			finally
			{
				conn.DBclose();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Submit_Click(object sender, System.EventArgs e)
		{
			// IsValid covers the form's required-field and regular-expression validators;
			// LbSetupUpdate is skipped when any of them fails.
			if (this.IsValid)
				LbSetupUpdate();

		}
	}
}
