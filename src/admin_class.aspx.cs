/*
 * Lists the categories from Lb_Class in an editable, paged DataGrid. Edit, cancel and paging only
 * change the grid state and then rebind through SelbeNixClass, because the grid's data is loaded
 * only by that method. Update writes the new name. Delete removes the category together with every
 * SelbeNix row whose n_cid matches it. SelbeNix_Count returns the number of news rows per
 * category.
 */
namespace Selbenix {

	using System;
	using System.Web;
	using System.Web.UI;
	using System.Data.OleDb;
	using System.Data;
	using System.Web.UI.WebControls;

	public class admin_class : System.Web.UI.Page {
		protected Conn conn = new Conn();
		protected  System.Web.UI.WebControls.Label myLabel;

		protected System.Web.UI.WebControls.DataGrid SelbeNix_Class;
		protected OleDbDataReader rd;
		protected System.Data.DataSet ds;
		private void Page_Load(object sender, System.EventArgs e) {
			conn.CheckCookies(3);
			if (!IsPostBack) SelbeNixClass();
		}

		void SelbeNixClass() {
			try {
				conn.DBopen();
				ds = conn.CreateDataSet("select * from Lb_Class order by C_Id desc", "Lb_Class");
				SelbeNix_Class.DataSource = ds;
				SelbeNix_Class.DataBind();
			}
			catch (OleDbException ex){
				Response.Write(ex.ToString());
			}
			finally{
				conn.DBclose();
			}
		}
		/// <summary>
		/// Counts the news rows for one category. Read is not checked because count(*) always
		/// returns exactly one row.
		/// </summary>
		public int SelbeNix_Count(Object SelbeNix_cid) {
			conn.DBopen();
			int cid = conn.ChangeToInt(SelbeNix_cid.ToString());
			rd = conn.ExecuteOleDbDataReader("select count(*) from SelbeNix where n_cid=" + cid + "");
			rd.Read();
			int num=rd.GetInt32(0);
			rd.Close();
			conn.DBclose();
			return num;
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
			this.SelbeNix_Class.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SelbeNix_Class_ItemCreated);
			this.SelbeNix_Class.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.SelbeNix_Class_PageIndexChanged);
			this.SelbeNix_Class.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Class_CancelCommand);
			this.SelbeNix_Class.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Class_EditCommand);
			this.SelbeNix_Class.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Class_UpdateCommand);
			this.SelbeNix_Class.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Class_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Setting EditItemIndex to the clicked row and rebinding renders that row with edit
		/// controls.
		/// </summary>
		private void SelbeNix_Class_EditCommand(object source, DataGridCommandEventArgs e) {
			SelbeNix_Class.EditItemIndex = e.Item.ItemIndex;
			SelbeNixClass();
		}

		private void SelbeNix_Class_CancelCommand(object source, DataGridCommandEventArgs e) {
			SelbeNix_Class.EditItemIndex = -1;
			SelbeNixClass();
		}

		/// <summary>
		/// Deletes the category first and then its news. This reports success if either statement
		/// removed a row, so a category with no news gives RunResult1 1, RunResult2 0, and still
		/// counts as success.
		/// </summary>
		private void SelbeNix_Class_DeleteCommand(object source, DataGridCommandEventArgs e) {
			try {
				conn.DBopen();
				int DelClsID=conn.ChangeToInt(SelbeNix_Class.DataKeys[e.Item.ItemIndex].ToString());
				String sql1="delete from Lb_Class WHERE C_Id = "+DelClsID+"";
				String sql2="delete from SelbeNix where n_cid= "+DelClsID+"";
				int RunResult1 = conn.ExecuteSql(sql1);
				int RunResult2 = conn.ExecuteSql(sql2);
				if (RunResult1>0 || RunResult2>0) conn.alert("删除成功","admin_class.aspx");
				else  conn.alert("删除失败","admin_class.aspx");
			}
			catch (OleDbException ex){
				Response.Write(ex.ToString());
			}
			finally{
				conn.DBclose();
			}
		}

		/// <summary>
		/// In edit mode, cell 1's first control is the TextBox holding the new name. Single quotes
		/// in it are doubled before the update.
		/// </summary>
		private void SelbeNix_Class_UpdateCommand(object source, DataGridCommandEventArgs e) {
			try {
				conn.DBopen();
				TextBox SelbeNix_ClassName = (TextBox)e.Item.Cells[1].Controls[0];
				int isID = conn.ChangeToInt(SelbeNix_Class.DataKeys[e.Item.ItemIndex].ToString());

				if (SelbeNix_ClassName.Text=="" || SelbeNix_ClassName.Text==null) {
					Response.Write("<script>alert('不能输入空内容');history.back();</script>");
				} else {
					int RunResult = conn.ExecuteSql("UPDATE Lb_Class SET C_Name = '"+SelbeNix_ClassName.Text.Replace("'", "''")+"' WHERE C_Id = "+isID+"");
					if (RunResult>0) conn.alert("修改成功","admin_class.aspx");
					else  conn.alert("修改失败","admin_class.aspx");

					Response.Write("<script>alert('更改成功');location.href('admin_link.aspx');</script>");
					// Leaving edit mode and rebinding renders the grid as read-only again.
					SelbeNix_Class.EditItemIndex = -1;
					SelbeNixClass();
				}
			}
			catch (OleDbException ex){
				Response.Write(ex.ToString());
			}
			finally{
				conn.DBclose();
			}
		}

		/// <summary>
		/// Cell 3 must hold the delete LinkButton. The confirm text warns that the category's news
		/// is deleted with it.
		/// </summary>
		private void SelbeNix_Class_ItemCreated(object sender, DataGridItemEventArgs e) {
			if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem) || e.Item.ItemType.Equals(ListItemType.EditItem)) {
				TableCell tc;
				tc=e.Item.Cells[3];
				LinkButton LbDelBtt=(LinkButton) tc.Controls[0];
				LbDelBtt.Attributes.Add ("onclick","return confirm('真的要删除吗？此分类下的新闻将全都删除！')");
				LbDelBtt.Text="删除";
			}
		}

		private void SelbeNix_Class_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
			SelbeNix_Class.CurrentPageIndex = e.NewPageIndex;
			SelbeNixClass();
		}
	}
}
