/*
 * Fills a dropdown with every Lb_Class category on first load, using news.DAL.DA. Each button then
 * redirects to admin_runhtml.aspx: Button1 without parameters and Button2 with the selected
 * category's classid.
 */
namespace Selbenix {
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Data.OleDb;
	using System.Data;
	using System.Web.UI.WebControls;

	public class admin_gethtml : System.Web.UI.Page {

		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Button Button1;
		protected OleDbDataReader dr1;
		protected OleDbDataReader rd;
		protected DataTable dt1;
		protected DataTable dt2;
		protected System.Web.UI.WebControls.Label Label1;

		private void Page_Load(object sender, System.EventArgs e) {
			news.app.APP.CheckCookies(1);
			if (!IsPostBack) {
				classData();
			}
		}

		private void classData() {
			dt1=news.DAL.DA.dataTable("select * from Lb_Class");
			// With no categories, the label explains why and the dropdown stays unbound.
			if (dt1.DefaultView.Count==0) Label1.Text="目前没有类别,请先添加一级分类";
			else {
				DropDownList1.DataSource=dt1;
				DropDownList1.DataTextField="C_Name";
				DropDownList1.DataValueField="C_Id";
				DropDownList1.DataBind();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e) {
			Response.Redirect("admin_runhtml.aspx");
		}

		private void Button2_Click(object sender, System.EventArgs e) {
			// SelectedItem is null when the dropdown has no items, and in that case the click does
			// nothing.
			if (DropDownList1.SelectedItem!=null)
				Response.Redirect("admin_runhtml.aspx?classid="+DropDownList1.SelectedItem.Value.Trim());
		}
	}
}
