/*
 * Adds a category. When a valid form is submitted, it looks in Lb_Class for a row with the same
 * trimmed name, alerts if one exists, and otherwise inserts the new name. Each outcome sends an
 * alert and returns to this page.
 */
namespace Selbenix {

	using System;
	using System.Web;
	using System.Web.UI;
	using System.Data.OleDb;
	using System.Data;
	using System.Web.UI.WebControls;

	public class admin_classadd : System.Web.UI.Page {
		protected Conn conn = new Conn();
		protected System.Web.UI.WebControls.TextBox SelbeNix_ClassName;
		protected System.Web.UI.WebControls.RequiredFieldValidator required1;
		protected System.Web.UI.WebControls.Button Submit;
		protected OleDbDataReader rd;
		protected System.Data.DataSet ds;
		private void Page_Load(object sender, System.EventArgs e) {
			conn.CheckCookies(3);
		}

		void SelbeNix_AddClass() {
			try {
				// The name is trimmed and its quotes doubled once, and both queries use that same
				// value, so the duplicate check compares against exactly what would be stored.
				String C_name=SelbeNix_ClassName.Text.Trim().Replace("'", "''");
				String Sql="select * from Lb_Class where C_Name='"+C_name+"'";
				conn.DBopen();
				rd = conn.ExecuteOleDbDataReader(Sql);
				if (rd.Read()) {
					conn.alert("已存在此分类,请填写其它","admin_classadd.aspx");
					rd.Close();
				} else {
					// The reader is closed before the insert runs, so it is not left open on the
					// connection.
					rd.Close();
					String sql1="insert into Lb_Class(C_Name)values('"+C_name+"')";
					int RunResult = conn.ExecuteSql(sql1);
					if (RunResult>0) {
						conn.alert("添加分类成功","admin_classadd.aspx");
					} else {
						conn.alert("添加分类失败","admin_classadd.aspx");
					}
				}
			}
			catch (OleDbException ex){
				Response.Write(ex.ToString());
			}
			finally{
				conn.DBclose();
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}

		///<summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		///</summary>
		private void InitializeComponent() {
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// The add runs only when required1 passes, which keeps empty names out.
		/// </summary>
		private void Submit_Click(object sender, System.EventArgs e) {
			if (this.IsValid) SelbeNix_AddClass();
		}
	}
}
