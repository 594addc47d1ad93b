/*
 * Manages the Lb_Links table of friend links through a DataGrid and an add form. Page_Load checks
 * conn.CheckCookies(3) and binds the grid once. SelbenixLink reloads all rows and runs again after
 * each edit, cancel, page change and update, so the grid reflects EditItemIndex and
 * CurrentPageIndex. Adding, updating and deleting each open the connection, run one SQL statement,
 * choose a success or failure message for conn.alert from the count ExecuteSql returns, and close
 * the connection in a finally block.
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
	/// admin_link 的摘要说明。
	/// </summary>
	public class admin_link : System.Web.UI.Page
	{
		protected DataGrid SelbeNix_Link;
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Web.UI.WebControls.TextBox LinkName;
		protected System.Web.UI.WebControls.TextBox LinkPic;
		protected System.Web.UI.WebControls.TextBox LinkTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator required1;
		protected System.Web.UI.WebControls.RequiredFieldValidator required2;
		protected System.Web.UI.WebControls.RequiredFieldValidator required3;
		protected System.Web.UI.WebControls.Button addSumit;
		protected System.Data.DataSet ds;
		protected Conn conn=new Conn();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 验证文件级权限 开始
			conn.CheckCookies(3);		// 3表示是管理员，2表示是普通用户
			// 验证文件级权限 结束
			if (!this.IsPostBack)
				SelbenixLink();
		}
		private void SelbenixLink()
		{
			try
			{
				conn.DBopen();
				ds = conn.CreateDataSet("select * from Lb_Links","Lb_Links");
				// When the table is empty the grid stays unbound and a plain message is written
				// instead.
				if (ds.Tables["Lb_Links"].DefaultView.Count == 0) 
					Response.Write("还没有友情链接");			
				else
				{
					SelbeNix_Link.DataSource = ds;
					SelbeNix_Link.DataBind();
				}
				
			}
			catch(OleDbException e)
			{
				Response.Write	(e.ToString());
			}
			finally
			{
				conn.DBclose();
			}
		}
		private void LbAddLink()
		{
			// Each input is trimmed and has its quotes doubled so the value stays inside its SQL
			// literal.
			string addTitle = LinkTitle.Text.Trim().Replace("'","''");
			string addPic = LinkPic.Text.Trim().Replace("'","''");
			string addUrl = LinkName.Text.Trim().Replace("'","''");
			try 
			{
				conn.DBopen();
				// Only the title, picture and URL are supplied; l_id is not set here.
				string SqlStr = "insert into Lb_links(l_title,l_pic,l_url)" + "values('" + addTitle + "','" + addPic + "','" + addUrl + "')";
				int i = conn.ExecuteSql(SqlStr);
				if (i > 0) 
					conn.alert("添加成功","admin_link.aspx");
				else 
					conn.alert("添加失败","admin_link.aspx");
			}
			catch(OleDbException e) 
			{
				Response.Write	(e.ToString());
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
			this.SelbeNix_Link.ItemCreated += new DataGridItemEventHandler(this.SelbeNix_Link_ItemCreated);
			this.SelbeNix_Link.PageIndexChanged += new DataGridPageChangedEventHandler(this.SelbeNix_Link_PageIndexChanged);
			this.SelbeNix_Link.CancelCommand += new DataGridCommandEventHandler(this.SelbeNix_Link_CancelCommand);
			this.SelbeNix_Link.EditCommand += new DataGridCommandEventHandler(this.SelbeNix_Link_EditCommand);
			this.SelbeNix_Link.UpdateCommand += new DataGridCommandEventHandler(this.SelbeNix_Link_UpdateCommand);
			this.SelbeNix_Link.DeleteCommand += new DataGridCommandEventHandler(this.SelbeNix_Link_DeleteCommand);
			this.addSumit.Click += new EventHandler(this.addSumit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void SelbeNix_Link_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// ItemIndex is relative to the current page, matching EditItemIndex; the rebind is
			// needed for the grid to render that row's edit controls.
			SelbeNix_Link.EditItemIndex = e.Item.ItemIndex;
			SelbenixLink();
		}

		private void SelbeNix_Link_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves no row in edit mode.
			SelbeNix_Link.EditItemIndex = -1;
			SelbenixLink();
		}
		
		private void SelbeNix_Link_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try 
			{
				conn.DBopen();
				// In edit mode, cells 1 and 2 each hold a generated TextBox as their first
				// control; changing the grid's columns would shift these indexes.
				TextBox SelbeNix_Title = (TextBox)e.Item.Cells[1].Controls[0];
				TextBox SelbeNix_Pic = (TextBox)e.Item.Cells[2].Controls[0];
				// DataKeys is indexed by the row's position on the current page and gives the key
				// used as l_id in the update.
				int SelbeNix_ID = conn.ChangeToInt(this.SelbeNix_Link.DataKeys[e.Item.ItemIndex].ToString());

				// The emptiness check uses the untrimmed text, so a value made only of spaces
				// passes.
				if (SelbeNix_Title.Text == "" || SelbeNix_Pic.Text == "") 
				{
					Response.Write("<script>alert('不能输入空内容');history.back();</script>");
				}
				else
				{
					int i = conn.ExecuteSql("UPDATE Lb_Links SET l_title = '"+SelbeNix_Title.Text.Replace("'","''")+"',l_pic = '"+SelbeNix_Pic.Text.Replace("'","''")+"' WHERE l_id = "+SelbeNix_ID+"");
					if (i > 0)
						conn.alert("修改成功","admin_link.aspx");		
					else 
						conn.alert("修改失败","admin_link.aspx");		
					Response.Write("<script>alert('更改成功');location.href('admin_link.aspx');</script>");
					// After the update the grid leaves edit mode and reloads so the changed values
					// show.
					this.SelbeNix_Link.EditItemIndex = -1;
					SelbenixLink();
				}					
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

		private void SelbeNix_Link_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try 
			{
				conn.DBopen();
				// Uses the same key lookup as the update handler; the row is deleted by this id
				// alone.
				int SelbeNix_ID = conn.ChangeToInt(SelbeNix_Link.DataKeys[e.Item.ItemIndex].ToString());
				string Sqlstr = "delete from Lb_Links WHERE l_id = " + SelbeNix_ID + "";
				int i = conn.ExecuteSql(Sqlstr);
				if (i > 0)
					conn.alert("删除成功","admin_link.aspx");
				else
					conn.alert("删除失败","admin_link.aspx");
			}
			catch (OleDbException ex)
			{
				Response.Write	(ex.ToString());
			}
			finally
			{
				conn.DBclose();
			}
		}
		private void addSumit_Click(object sender, System.EventArgs e)
		{
			// LbAddLink runs only when the page's validators pass.
			if (this.IsValid)
				LbAddLink();
		}

		private void SelbeNix_Link_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex comes from the pager; rebinding is what displays that page.
			SelbeNix_Link.CurrentPageIndex = e.NewPageIndex;
			SelbenixLink();
		}

		private void SelbeNix_Link_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only normal, alternating and edit rows carry the delete button; header, footer and
			// pager rows are skipped.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.EditItem)
            {
                // Cell 4 is taken to be the delete column, whose first control is a LinkButton.
                // The confirm returns false when the user cancels, which stops the postback.
                TableCell tc1 = e.Item.Cells[4];
                LinkButton lnkbDelete = (LinkButton)tc1.Controls[0];
                lnkbDelete.Attributes.Add("onclick", "return confirm('确定删除选定记录吗?')");
                lnkbDelete.Text = "删除";
            }		
		}
	}
}
