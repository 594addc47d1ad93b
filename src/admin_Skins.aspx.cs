/*
 * Lets an administrator choose the site's default skin from Lb_Skins. After conn.CheckCookies(3),
 * the first load fills two radio lists: ChangeCss with the non-default skins and CssDef with the
 * default ones. Each list shows S_Name and uses S_Css as the value. Choosing an entry in ChangeCss
 * runs two updates that mark that name as default and clear the flag on every other name.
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


namespace Selbenix
{
	/// <summary>
	/// admin_Skins 的摘要说明。
	/// </summary>
	public class admin_skins : System.Web.UI.Page
	{
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Web.UI.WebControls.RadioButtonList ChangeCss;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Chg_Css;
		protected System.Web.UI.WebControls.RadioButtonList CssDef;
		protected System.Data.DataSet ds;
		protected Conn conn=new Conn();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 验证文件级权限 开始
			conn.CheckCookies(3);		// 3表示是管理员，2表示是普通用户
			// 验证文件级权限 结束
			if (!this.IsPostBack)
			{
				ChgCss();
				DefCss();
			}
		}
		private void ChgCss()
		{
			conn.DBopen();
			// ds is replaced on each call and reused by DefCss; the lists keep their items across
			// postbacks, so binding only on the first load is enough.
			ds = conn.CreateDataSet("select * from Lb_Skins where S_Isdef=0", "Skins");
			ChangeCss.DataSource = ds;
			ChangeCss.DataTextField = "S_Name";
			ChangeCss.DataValueField = "S_Css";
			ChangeCss.DataBind();
			conn.DBclose();
		}
		private void DefCss()
		{
			conn.DBopen();
			ds = conn.CreateDataSet("select * from Lb_Skins where S_Isdef=1", "Skins");
			CssDef.DataSource = ds;
			CssDef.DataTextField = "S_Name";
			CssDef.DataValueField = "S_Css";
			CssDef.DataBind();
			// Preselects the first row returned, which is the current default when exactly one row
			// has S_Isdef=1.
			CssDef.SelectedIndex=0;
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
			this.ChangeCss.SelectedIndexChanged += new System.EventHandler(this.ChangeCss_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ChangeCss_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try 
			{
				// The selected item's text (S_Name), not its S_Css value, identifies the skin, so
				// names must be unique for only one skin to end up as the default.
				string cssname = ChangeCss.SelectedItem.Text.Replace("'","''");
				conn.DBopen();
				int i= conn.ExecuteSql("update Lb_Skins set  S_Isdef=1 where S_Name='"+cssname+"'");
				// Example: with skins A, B and C and B chosen, the first update sets 1 row and the
				// second sets 2 rows. Success needs both counts above zero, so at least one other
				// skin must exist.
				int j= conn.ExecuteSql("update Lb_Skins set  S_Isdef=0 where S_Name not in('"+cssname+"')");
				if(i>0 && j>0)
					conn.alert("修改风格成功","admin_skins.aspx");	
				else
					Response.Write("修改失败");
			}
			catch (OleDbException ex) 
			{
				Response.Write (ex.ToString());
			}
			finally
			{
				conn.DBclose();
			}

		}
	}
}
