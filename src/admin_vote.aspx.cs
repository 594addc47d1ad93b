/*
 * Admin page that lists Lb_Vote rows, highest v_id first, in a paged DataGrid and deletes a vote
 * together with its options. SelbeNixVote rebinds the grid on first load and after each page
 * change. LbVote_IsIndex is a public formatter that takes one row value and reads that vote's
 * v_index through its own query.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using news.DAL;
using System.Web.UI.HtmlControls;

namespace Selbenix
{
	public class admin_vote : System.Web.UI.Page
	{
		protected DataGrid SelbeNix_Vote;
		protected DataSet ds;
		protected Conn conn = new Conn();
		protected OleDbDataReader rd;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			conn.CheckCookies(3);
			if (!this.Page.IsPostBack)
			{
				SelbeNixVote();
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
			this.SelbeNix_Vote.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SelbeNix_Vote_ItemCreated);
			this.SelbeNix_Vote.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.SelbeNix_Vote_PageIndexChanged);
			this.SelbeNix_Vote.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SelbeNix_Vote_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void SelbeNixVote()
		{            
			try 
			{				
				conn.DBopen();
				// Ordering by v_id descending puts the highest id on the first page.
				ds = conn.CreateDataSet("select * from Lb_Vote order by v_id desc","Lb_Vote");
				SelbeNix_Vote.DataSource = ds;
				SelbeNix_Vote.DataBind();
			}        
			catch (OleDbException e) 
			{
				Response.Write(e.ToString());
			}
			finally 
			{
				conn.DBclose();
			}
		}
		/// <summary>
		/// Converts the value to a vote id, reads that vote, and returns "Yes" when v_index is 1
		/// and "No" for any other value. It opens and closes the connection on each call.
		/// </summary>
		public string LbVote_IsIndex(object a)
		{
			//判断是否首页
			int  v =conn.ChangeToInt(a.ToString());
			conn.DBopen();			
			rd= conn.ExecuteOleDbDataReader("select * from Lb_Vote where v_id="+ v +"");
                        rd.Read();                          
			// The cast requires v_index to come back as a 32-bit integer.
			int vi=(int)rd["v_index"];
			rd.Close();				
			string s;
			if (vi == 1)
				s="Yes";
			else
				s="No";
			conn.DBclose();
			return s;
		}
		private void SelbeNix_Vote_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try 
			{
				conn.DBopen();
				int SelbeNix_Id = conn.ChangeToInt(SelbeNix_Vote.DataKeys[e.Item.ItemIndex].ToString());

				string Lb_Del="delete from Lb_Vote WHERE v_id = "+SelbeNix_Id+"";
				// Options are linked to their vote by o_vid, so both tables are cleared for the
				// same id.
				string Lb_Del1="delete from Lb_VoteOption where o_vid= "+SelbeNix_Id+"";
				int rowsAffected = conn.ExecuteSql(Lb_Del);
				int rowsAffected1 = conn.ExecuteSql(Lb_Del1);
				// The delete counts as a success if either statement removed anything; for
				// example, a vote with no options still deletes its one row.
				if (rowsAffected > 0||rowsAffected1 >0 ) conn.alert("删除成功","admin_vote.aspx");
				else conn.alert("删除失败","admin_vote.aspx");
                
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

		private void SelbeNix_Vote_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			SelbeNix_Vote.CurrentPageIndex = e.NewPageIndex;
			SelbeNixVote();
		}

		private void SelbeNix_Vote_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.EditItem)
			{
				//add delete confirmation to delete button
				//Get to the delete button using the datagrid cell controls collection
				TableCell tblCell = e.Item.Cells[3];
				LinkButton delButton = (LinkButton)tblCell.Controls[0];
				delButton.Attributes.Add("onclick", "return confirm('确定删除选定记录吗?')");
				delButton.Text = "删除";
			}
		}
}
}
