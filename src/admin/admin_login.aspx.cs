/*
 * Handles the admin login form: on a valid postback the trimmed user name and the MD5 hash of the
 * trimmed password go to Check, which looks for a matching Lb_Admin row. On a match it builds a
 * UserInfo cookie holding the stored name and grade, passes it to news.app.APP.Sign, appends it to
 * the response and sends the top window to admin_main.htm. Otherwise conn.alert gets an error
 * message and this page's name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web.Security;
using System.Data.SqlClient;

namespace Selbenix.admin
{
	/// <summary>
	/// admin_login 的摘要说明。
	/// </summary>
	public class admin_login : System.Web.UI.Page
	{
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox userName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequriedField1;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regular1;
		protected System.Web.UI.WebControls.TextBox passWord;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequriedField2;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regular2;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Data.DataSet ds;
		protected Conn conn=new Conn();
				
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面			

		}
		//判断验证方式
		private void Check(string t1,string t2)
		{
			// Quotes in the user name are doubled so it stays inside its SQL literal; the password
			// needs no such step because it arrives as the hex digest from Submit_Click.
			string x=t1.Replace("'","''");
			string p=t2;
			this.conn.DBopen();
			rd=this.conn.ExecuteOleDbDataReader("select * from Lb_Admin  where A_Name='" + x + "' and A_Password='" + p + "'");
			if(rd.Read())
			{
				int g=(int) rd.GetValue(3);
				HttpCookie UserInfo=new HttpCookie("UserInfo");
				// Column 1 of the row is stored as the name, so the cookie keeps the database
				// spelling rather than the typed one.
				UserInfo.Values.Add("username",rd.GetString(1).ToString());
				UserInfo.Values.Add("grade",rd["A_Grade"].ToString());
				// Sign runs before AppendCookie, so whatever it changes in the cookie is what the
				// browser receives.
				news.app.APP.Sign(UserInfo);
				Response.AppendCookie(UserInfo);
				// Setting top.location replaces the whole window, not just the frame holding this
				// form.
				Response.Write("<script>top.location.href=('admin_main.htm');</script>");
			}
			else
				conn.alert("用户名或者密码错误","admin_login.aspx");
			rd.Close();
			this.conn.DBclose();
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
			// IsValid reflects the required-field and regular-expression validators; Check is
			// skipped if any of them fails.
			if (this.IsValid)
			{
				string userN = userName.Text.Trim();
				// The digest is taken of the trimmed text, so surrounding spaces never count as
				// part of the password.
				string passWordN = FormsAuthentication.HashPasswordForStoringInConfigFile(passWord.Text.Trim(), "MD5");

				Check(userN,passWordN);
			}

		}
		
	}
}
