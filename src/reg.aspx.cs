/*
 * User registration page. After the validators pass, Submit_Click calls addUser. addUser hashes
 * the trimmed password with MD5 through FormsAuthentication and looks up the trimmed name in
 * Lb_Admin. If the name exists, a script alert sends the user back to reg.aspx. Otherwise it
 * inserts the name, hash, sex choice and email, then sends the user to index.aspx.
 */
namespace Selbenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using news.DAL;

	public class reg : System.Web.UI.Page
	{
		protected string Lb_title;
		protected System.Web.UI.WebControls.TextBox userName;
		protected System.Web.UI.WebControls.TextBox passWord;
		protected System.Web.UI.WebControls.TextBox ConfirmPassWord;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Data.OleDb.OleDbDataReader dr1;
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Data.DataTable dt1;
		protected System.Data.DataTable dt2;

		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator5;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator1;
		protected System.Web.UI.WebControls.TextBox Textbox5;
		protected System.Web.UI.WebControls.RequiredFieldValidator v6;
		protected System.Web.UI.WebControls.RegularExpressionValidator v7;
		protected System.Data.DataSet ds;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
	
		private void addUser()
		  {
			//定义参数
			string name=userName.Text.Trim();			
			// Only the hash string is stored in A_Password, never the typed text.
			string pwd=FormsAuthentication.HashPasswordForStoringInConfigFile(passWord.Text.Trim(), "MD5");
			//检查用户名是否存在
			string str = "select * from Lb_Admin where A_Name='" + name.Replace("'","''") + "'";
			rd=DA.dataReader(str);
			if(rd.Read())
			{				
				// On a duplicate nothing is inserted; the startup script alerts and reloads
				// reg.aspx.
				this.Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('已存在此用户名,请用其它');location.href=('reg.aspx');</script>");
				rd.Close();
			}
			else
			{
				// The lookup reader is closed before executeSql, so the insert never runs while it
				// is still open.
				rd.Close();
				//执行添加命令
				DA.executeSql("insert into Lb_Admin(" + 
					"A_Name,A_Password,A_Sex,A_Email)"+
					"values('" +  name.Replace("'","''")+"'" +
					",'"+pwd+"'" +
					",'"+RadioButtonList1.SelectedItem.Value.Trim().Replace("'","''")+"'" +
					",'"+Textbox5.Text.Trim().Replace("'","''")+"'" +
					")");
				this.Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('注册成功,请登陆');location.href=('index.aspx');</script>");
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
			// Page.IsValid reflects the page's required, regular-expression and compare
			// validators, so addUser runs only after all of them pass.
			if(Page.IsValid)
				addUser();
		}
	}
}
