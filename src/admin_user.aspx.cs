/*
 * Admin page that lists Lb_Admin rows in a paged DataGrid and lets the user search, edit and
 * delete them. SelbeNixUser runs either the full query or a name LIKE search and rebinds the grid.
 * Every edit, cancel, update and page change calls SelbeNixUser again, choosing the search form
 * once Submit_Click has set Session["seaName"]. JpData rebuilds the jump-to-page list from the
 * grid's PageCount, so it has to run after a bind. Passwords are stored only as MD5 hashes
 * produced by FormsAuthentication.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 
namespace Selbenix
{
	public class admin_user : System.Web.UI.Page
	{
		/// <summary>
		/// Its DataKeys supply the id used in the WHERE A_Id clauses of update and delete.
		/// </summary>
		protected DataGrid SelbeNix_User;

		protected Conn conn  = new Conn();
		protected TextBox Lb_PassWord;
		/// <summary>
		/// Lb_Grade holds the label last chosen by Lb_ChageName and is shared across its calls.
		/// </summary>
		protected string Lb_Grade, Lb_Grade2;
		protected OleDbDataReader rd;
		protected DropDownList SelbeNix_Grade;

		protected TextBox keyword;
		protected Button Submit;
		protected RequiredFieldValidator required1;
		protected DataSet ds;
		protected LinkButton b1;
		protected LinkButton b2;
		protected LinkButton b3;
		protected LinkButton b4;
		protected Label CurrentIndex1;
		protected Label PageCount1;
		protected Label CurrentPage;
		protected DropDownList Lb_jp;
		protected string strSql;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This runs on every request, postbacks included, before any binding.
			conn.CheckCookies(3);
			if (!Page.IsPostBack)
			{
				// The grid is bound before JpData so that PageCount reflects the loaded rows;
				// passing -1 leaves no page preselected.
				SelbeNixUser("def");
				JpData(-1);
			}
		}
		
		/// <summary>
		/// ShowType "def" loads every row. Any other value filters by the posted keyword field, so
		/// callers pass "search" for that case.
		/// </summary>
		private void SelbeNixUser(string ShowType) 
		{
			if( ShowType == "def" )
			{
				strSql = "select * from Lb_Admin";
			}
			else
			{
				String strName = Request["keyword"];
				// Doubling single quotes keeps a name such as O'Neil inside the SQL string
				// literal. A missing keyword stays null and concatenates as empty, which gives the
				// pattern '%%'.
				if (strName != null) strName = strName.Replace("'", "''");
				strSql="select * from Lb_Admin where A_Name like '%" + strName + "%'";
				
			}
			
			try
			{		
				conn.DBopen();
				// DataBind applies the grid's current CurrentPageIndex, so callers set that index
				// before calling here.
				ds = conn.CreateDataSet(strSql,"Lb_User");
				SelbeNix_User.DataSource = ds;
				SelbeNix_User.DataBind();
				// The caption is built from a zero-based index, e.g. index 1 of 4 pages reads as
				// page 2 of 4.
				CurrentPage.Text = "第" + (SelbeNix_User.CurrentPageIndex + 1) + "页";
				CurrentPage.Text = CurrentPage.Text + "/共" + SelbeNix_User.PageCount + "页";

			}        
			catch (OleDbException e) 
			{
				// Database errors are written into the response instead of propagating, and the
				// finally block still closes the connection.
				Response.Write(e.ToString());
			}
			finally 
			{
				conn.DBclose();
			}
		}
		/// <summary>
		/// Fills the jump list with 1..PageCount, so with 3 pages the items are 1, 2, 3. A def
		/// other than -1 selects the item whose value equals it, so def must lie within that range.
		/// </summary>
		private void JpData(int def)
		{			
			ArrayList arr = new ArrayList();
			for(int i=1;i<SelbeNix_User.PageCount+1;i++)
			{
				arr.Add(i);
			}
			Lb_jp.DataSource = arr;
			Lb_jp.DataBind();
			if (def!=-1)
			Lb_jp.Items.FindByValue(def.ToString()).Selected = true;
		}

		/// <summary>
		/// Converts the value with conn.ChangeToInt and maps 1, 2 or 3 to the same three role
		/// labels that BindGrade uses.
		/// </summary>
		public string Lb_ChageName(object a)
		{
			switch (conn.ChangeToInt(a.ToString()))
			{
				case 1:
					Lb_Grade = "输入员";
					break;
				case 2:
					Lb_Grade = "审核员";
					break;
				case 3:
					Lb_Grade = "管理员";
					break;

			}
			return Lb_Grade;
		}
		

		// 改变用户为编辑状态 
		private void SelbeNix_User_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting EditItemIndex before rebinding makes the grid render that row with its edit
			// template, and the rebind keeps whichever query the user was viewing.
			SelbeNix_User.EditItemIndex = ((int)e.Item.ItemIndex);
			if( Session["seaName"] == null )
				SelbeNixUser("def");
			else
				SelbeNixUser("search");
		}

		// 改变用户为普通状态 
		private void SelbeNix_User_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 takes every row out of edit mode.
			SelbeNix_User.EditItemIndex = -1;
			if( Session["seaName"] == null )
				SelbeNixUser("def");
			else
				SelbeNixUser("search");
		}

		private void SelbeNix_User_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{   
			// Only the row in edit mode has the SelbeNix_Grade list, whose items are taken as
			// ordered by value 1, 2, 3. A_Grade "2" therefore selects Items[1], and any other
			// grade leaves the default selection.
			if (e.Item.ItemType == ListItemType.EditItem)
			{
				DropDownList Lb_Grade_L = (DropDownList)e.Item.FindControl("SelbeNix_Grade");
				DataRowView rowv = (DataRowView)e.Item.DataItem; 
                 string Lb_Grade = rowv["A_Grade"].ToString();
				switch (Lb_Grade)
				{
					case "1":
						Lb_Grade_L.Items[0].Selected = true;
						break;
					case "2":
						Lb_Grade_L.Items[1].Selected = true;
						break;
					case "3":
						Lb_Grade_L.Items[2].Selected = true;
						break;
				}
			}
		}
		/// <summary>
		/// Appends three grade items with values 1 to 3 in that order; each call adds them again.
		/// </summary>
		public void BindGrade()
		{
			ListItem li = new ListItem("输入员","1");
			ListItem li2 = new ListItem("审核员","2");
			ListItem li3 = new ListItem("管理员","3");
			this.SelbeNix_Grade.Items.Add(li);
			this.SelbeNix_Grade.Items.Add(li2);
			this.SelbeNix_Grade.Items.Add(li3);

		}

		// 更新用户信息数据
		private void SelbeNix_User_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try 
			{
				conn.DBopen();
				// In edit mode the first control of cell 1 is the bound column's TextBox holding
				// the name.
				TextBox SelbeNix_name = (TextBox)e.Item.Cells[1].Controls[0];
				TextBox SelbeNix_Pass = (TextBox)e.Item.FindControl("Lb_PassWord");
				// The trimmed password is hashed before the empty checks, and only the hash
				// reaches the database.
				string SelbeNix_Word = FormsAuthentication.HashPasswordForStoringInConfigFile(SelbeNix_Pass.Text.Trim(),"MD5");
				// The row key comes from DataKeys at this item's index, not from the visible
				// cells.
				int userid  = conn.ChangeToInt(SelbeNix_User.DataKeys[e.Item.ItemIndex].ToString());
				DropDownList SelbeNix_Grade = (DropDownList)e.Item.FindControl("SelbeNix_Grade");
				int LbGrade = Int32.Parse(SelbeNix_Grade.SelectedItem.Value.ToString()); 
                
				// An empty name or password writes a script that alerts and goes back, and the
				// UPDATE is skipped.
				if (SelbeNix_name.Text == "")
				{
					Response.Write("<script>alert('用户名不能为空');history.back();</script>");
				}
				else if (SelbeNix_Pass.Text == "")
				{
					Response.Write("<script>alert('密码不能为空');history.back();</script>");
				}
				else
				{
                                  // Single quotes in the name are doubled; the hash and the
                                  // integer fields go in as they are.
                                  string Lb_up = "UPDATE Lb_Admin SET A_Name = '"+SelbeNix_name.Text.Replace("'", "''")+"', A_Password='"+SelbeNix_Word+"',A_Grade="+LbGrade+" WHERE A_Id = "+userid+"";
				int rowsAffected = conn.ExecuteSql(Lb_up);
                if (rowsAffected > 0) conn.alert("修改成功","admin_user.aspx");
				else conn.alert("修改失败","admin_user.aspx");
				Response.Write("<script>alert('更改成功');location.href('admin_user.aspx');</script>");
				// After the update the row leaves edit mode and the grid is rebound with the
				// current query.
				SelbeNix_User.EditItemIndex = -1;
				if( Session["seaName"] == null )
					SelbeNixUser("def");
				else
					SelbeNixUser("search");
				}
			}        
			catch (OleDbException error) 
			{
				Response.Write(error.ToString());
			}
			finally 
			{
				conn.DBclose();
			}
		}
		// 删除用户
		private void SelbeNix_User_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try 
			{
				conn.DBopen();
				// The id comes from DataKeys. conn.alert then receives a message chosen by whether
				// any row was deleted, along with this page's URL.
				int SelbeNix_Id = conn.ChangeToInt(SelbeNix_User.DataKeys[e.Item.ItemIndex].ToString());

				string Lb_Del="delete from Lb_Admin WHERE A_Id = "+SelbeNix_Id+"";
				int rowsAffected = conn.ExecuteSql(Lb_Del);
                if (rowsAffected > 0) conn.alert("删除成功","admin_user.aspx");
				else conn.alert("删除失败","admin_user.aspx");
			}
			catch (OleDbException error) 
			{
				Response.Write(error.ToString());
			}
			finally 
			{
				conn.DBclose();
			}
		}

// 分页处理
		private void SelbeNix_User_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex comes from the grid's own pager, and the rebind uses whichever query is
			// in effect.
			SelbeNix_User.CurrentPageIndex = e.NewPageIndex;
			if( Session["seaName"] == null )
				SelbeNixUser("def");
			else
				SelbeNixUser("search");
		}

		/// <summary>
		/// Handles the first, prev, next and last link buttons by their CommandArgument. Prev and
		/// next stop at the ends, so on the first page prev keeps index 0. An unknown argument
		/// leaves the index unchanged.
		/// </summary>
		public void PageButtonClick(object  sender,EventArgs e)
		{
			string a = ((LinkButton)sender).CommandArgument;
			switch (a)
			{
				case "next":
					if(SelbeNix_User.CurrentPageIndex < (SelbeNix_User.PageCount -1))
						SelbeNix_User.CurrentPageIndex++;
					
					break;
				case "prev":
					if(SelbeNix_User.CurrentPageIndex > 0)
						SelbeNix_User.CurrentPageIndex--;
					
					break;
				case "last":
					SelbeNix_User.CurrentPageIndex = (SelbeNix_User.PageCount -1);
						
					break;
				case "first":
					SelbeNix_User.CurrentPageIndex = 0;
						
					break;
			}
			// Converts to the one-based value the jump list uses. This path always rebinds through
			// the search query, which reads the posted keyword.
			int jp = SelbeNix_User.CurrentPageIndex+1;
			SelbeNixUser("search");
			JpData(jp);
		}

		private void Submit_Click(object sender, System.EventArgs e)
		{
			if (Page.IsValid == true)
			{
				// Marks the session as searching so later edits and page changes reuse the keyword
				// query; paging restarts at the first page.
				Session["seaName"] = "ok";
				SelbeNix_User.CurrentPageIndex = 0;
				SelbeNixUser("search");
				JpData(-1);
			}
		}

		private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Item text is one-based, so choosing "3" sets CurrentPageIndex to 2.
			SelbeNix_User.CurrentPageIndex = Int32.Parse(Lb_jp.SelectedItem.Text.Trim()) - 1;
			SelbeNixUser("search");
		}

		private void SelbeNix_User_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data and edit rows are handled; in these rows the first control of cell 4 is
			// taken as the delete LinkButton.
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.EditItem)
			{
				//add delete confirmation to delete button
				//Get to the delete button using the datagrid cell controls collection
				TableCell tblCell = e.Item.Cells[4];
				LinkButton delButton = (LinkButton)tblCell.Controls[0];
				// When confirm returns false the click is cancelled, so the DeleteCommand postback
				// happens only after the user agrees.
				delButton.Attributes.Add("onclick", "return confirm('确定删除选定记录吗?')");
				delButton.Text = "删除";
			}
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
			this.SelbeNix_User.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SelbeNix_User_ItemCreated);
			this.SelbeNix_User.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.SelbeNix_User_PageIndexChanged);
			this.SelbeNix_User.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_User_CancelCommand);
			this.SelbeNix_User.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_User_EditCommand);
			this.SelbeNix_User.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_User_UpdateCommand);
			this.SelbeNix_User.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_User_DeleteCommand);
			this.SelbeNix_User.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SelbeNix_User_ItemDataBound);
			this.Lb_jp.SelectedIndexChanged += new System.EventHandler(this.Lb_jp_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
