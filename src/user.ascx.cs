/*
 * Login and logout user control. On load it copies username and grade from the UserInfo cookie
 * into fields for the markup. One button checks the name and MD5-hashed password against Lb_Admin
 * and issues that cookie; the other expires it.
 */
namespace Selbenix
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.UI;
	using news.DAL;

	/// <summary>
	///		user 的摘要说明。
	/// </summary>
	public class user : System.Web.UI.UserControl
	{
		protected string LbUserName;
		protected System.Web.UI.WebControls.DropDownList LoginTime;
		protected System.Web.UI.HtmlControls.HtmlInputText username;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;

		protected string LbUserGrade;
		protected OleDbDataReader dr1;
		protected OleDbDataReader rd;
		protected DataTable dt1;
		protected DataTable dt2;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (news.app.APP.UserInfo != null)
			{ 
				HttpCookie Cookie = news.app.APP.UserInfo; 
				// Both the username and grade values are expected in the cookie whenever UserInfo
				// is not null.
				LbUserName = Cookie.Values["username"].ToString(); 
				LbUserGrade=Cookie.Values["grade"].ToString();
			}
			if (!this.Page.IsPostBack)
			{
				// The client-side empty-field check is attached only on the first render.
				Submit1.Attributes.Add("OnClick","return checkLoginEmpty();");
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
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Submit2.ServerClick += new System.EventHandler(this.Submit2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
            // Single quotes in the name are doubled for the SQL literal; the password becomes an
            // MD5 hex string before it is compared.
            rd = DA.dataReader("select * from Lb_Admin  where A_Name='" + username.Value.ToString().Replace("'", "''") + "' and A_Password='" + FormsAuthentication.HashPasswordForStoringInConfigFile(password.Value.ToString(), "MD5") + "'");
			if (rd.Read())
			{
				
				// A LoginTime value of "1" issues a cookie with no expiry, so it lasts for the
				// browser session; any other value sets Expires to DateTime.MaxValue.
				if (LoginTime.SelectedItem.Value.ToString() == "1")
				{   
					HttpCookie userInfo = new HttpCookie("UserInfo");   
					// Column 1 of the Lb_Admin row is taken as the user name.
					userInfo.Values.Add("username",rd.GetString(1).ToString()); //用户名
					userInfo.Values.Add("grade",rd["A_Grade"].ToString());  //用户等级
					// Sign is called after both values are added and before the cookie is
					// appended.
					news.app.APP.Sign(userInfo);
					Response.AppendCookie(userInfo);
				}
				else
				{
					HttpCookie userInfo=new HttpCookie("UserInfo");   
					userInfo.Values.Add("username",rd.GetString(1).ToString());     
					userInfo.Values.Add("grade",rd["A_Grade"].ToString());
					news.app.APP.Sign(userInfo);
					userInfo.Expires=DateTime.MaxValue;
					Response.AppendCookie(userInfo);
				}
				rd.Close();
				Response.Redirect("index.aspx");	
			}
			else
			{
				rd.Close();
				// On a failed match the alert runs at page startup and then sends the browser back
				// to index.aspx.
				this.Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('用户名或者密码错误');location.href=('index.aspx');</script>");
			}
		}

		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			if (Request.Cookies["UserInfo"] == null)
				Response.Redirect("index.aspx");
			else
			{
				HttpCookie MyCookie=Request.Cookies["UserInfo"];    //删除cookie
				// Sending the cookie back with an expiry ten days in the past makes the browser
				// drop it.
				MyCookie.Expires=DateTime.Now.AddDays(-10);  
				Response.Cookies.Add(MyCookie);  
				Response.Redirect("index.aspx");
			}
		}
	}
}
