/*
 * Admin form that adds a row to Lb_Admin from a name, a password and a grade. Submit_Click acts
 * only once the page validators pass. It first looks the name up and inserts only when no row
 * already has it. The stored password is an MD5 hash of the trimmed input.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Selbenix
{
	public class admin_useradd : System.Web.UI.Page
	{
		protected TextBox userName;
		protected TextBox passWord;
		protected TextBox ConfirmPassWord;
		protected Button Submit;
		protected DropDownList ManagerGrade;    
		protected RequiredFieldValidator Check_userName;
		protected RequiredFieldValidator Check_passWord;
		protected CompareValidator comparePassWord;	
		protected Conn conn = new Conn();   
		protected OleDbDataReader rd;

		private void Page_Load(object sender, System.EventArgs e)
		{
			conn.CheckCookies(3);
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			if (Page.IsValid == true)
			{
				// The selected grade value is converted with conn.ChangeToInt when it is inserted.
				string ManagerGrade_L = this.ManagerGrade.SelectedItem.Value;
				string Name = userName.Text.Trim();
				string Word = FormsAuthentication.HashPasswordForStoringInConfigFile(passWord.Text.Trim(),"MD5");
                string sql="select * from Lb_Admin where A_Name='"+Name.Replace("'", "''")+"'";
				conn.DBopen();
            
				rd = conn.ExecuteOleDbDataReader(sql);
				// A returned row means the name is taken. The reader is closed in both branches
				// before any other command runs on the connection.
				if(rd.Read())
				{
					conn.alert("已存在此用户名,请用其它","admin_useradd.aspx");
					rd.Close();
				}
				else
				{
					rd.Close();
					int rowsAffected = conn.ExecuteSql("insert into Lb_Admin(A_Name,A_Password,A_Grade)values('"+Name.Replace("'", "''")+"','"+Word+"',"+conn.ChangeToInt(ManagerGrade_L)+")");
					if (rowsAffected > 0) conn.alert("添加成功","admin_useradd.aspx");
					else conn.alert("添加失败","admin_useradd.aspx");
				}
				conn.DBclose();
                
			}
		}
}
}
