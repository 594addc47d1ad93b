/*
 * Admin dashboard page. CheckCookies(1) runs first and grade is copied from conn. The page then
 * fills counters for its markup: all news, picture news, unchecked news, and admin accounts for
 * each grade from 1 to 3. popedom then reads the user name and grade from the UserInfo cookie and
 * counts the news rows that user published.
 */
namespace Selbenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Web.Security;

	public class main : System.Web.UI.Page
	{
		protected Conn conn=new Conn();

		protected System.Web.UI.WebControls.TextBox SelbeNix_ClassName;
		protected System.Web.UI.WebControls.RequiredFieldValidator required1;
		protected System.Web.UI.WebControls.Button Submit;
		public int grade;
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Data.DataSet ds;
		protected int NewsCount,NewsPicCount,NewsCheckCount;
		protected int InputUserCount,CheckUserCount,AdminUserCount;

		protected string LbUserName,LbUserGrade;
		protected int UserNews;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			conn.CheckCookies(1);
			// grade is read only after CheckCookies(1) has run on conn.
			grade=conn.grade;
			Lb_Count();
			popedom();
		}
		/// <summary>
		/// All six counts reuse the one rd field, so each reader is closed before the next query on
		/// the connection opened by DBopen.
		/// </summary>
		private void Lb_Count()
		{
			conn.DBopen();
			rd=conn.ExecuteOleDbDataReader("select count(*) from SelbeNix");
			rd.Read();
			NewsCount=rd.GetInt32(0);
			rd.Close();

			rd=conn.ExecuteOleDbDataReader("select count(*) from SelbeNix where n_ispic=1");
			rd.Read();
			NewsPicCount=rd.GetInt32(0);
			rd.Close();

			// Rows with n_check=0 are counted here; the public listing queries elsewhere show only
			// n_check=1 rows.
			rd=conn.ExecuteOleDbDataReader("select count(*) from SelbeNix where n_check=0");
			rd.Read();
			NewsCheckCount=rd.GetInt32(0);
			rd.Close();

			// A_Grade values 1, 2 and 3 are counted into InputUserCount, CheckUserCount and
			// AdminUserCount, in that order.
			rd=conn.ExecuteOleDbDataReader("select count(*) from Lb_Admin where A_Grade=1");
			rd.Read();
			InputUserCount=rd.GetInt32(0);
			rd.Close();

			rd=conn.ExecuteOleDbDataReader("select count(*) from Lb_Admin where A_Grade=2");
			rd.Read();
			CheckUserCount=rd.GetInt32(0);
			rd.Close();
			
			rd=conn.ExecuteOleDbDataReader("select count(*) from Lb_Admin where A_Grade=3");
			rd.Read();
			AdminUserCount=rd.GetInt32(0);
			rd.Close();
			conn.DBclose();
		}

		private void popedom()
		{
			HttpCookie cookie=news.app.APP.UserInfo;
			// The UserInfo cookie must exist and carry both grade and username, or these reads
			// throw.
			LbUserGrade=cookie.Values["grade"].ToString();
			LbUserName=cookie.Values["username"].ToString();
			conn.DBopen();
			// Single quotes in the user name are doubled so the name stays inside the SQL string
			// literal.
			rd=conn.ExecuteOleDbDataReader("select count(*) from SelbeNix where n_publisher='"+LbUserName.Replace("'","''")+"'");
			rd.Read();
			UserNews=rd.GetInt32(0);
			rd.Close();
			conn.DBclose();
			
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
