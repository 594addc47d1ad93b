/*
 * Admin form that edits one poll, chosen by the vid query value. On first load SelbeNix_Vote fills
 * the title, the front-page box and the options text. On submit LbVoteEdit updates the title and
 * flag, deletes every option of the vote, then reinserts one row per non-blank line. Option rows
 * are therefore replaced rather than matched.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using news.app;
using news.DAL;

namespace Selbenix
{
	public class admin_voteEdit : System.Web.UI.Page
	{
	
		protected TextBox SelbeNix_Title;
		protected RequiredFieldValidator required1;
		protected TextBox LbNew_Vote;
		protected RequiredFieldValidator CheckBody;
		protected CheckBox Is_Index;
		protected Button Submit;
		protected OleDbDataReader rd;
		protected DataSet ds;
		protected int LbVoteIndex,vid1,uid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			APP.CheckCookies(3);
			if (!this.Page.IsPostBack)
			{
				SelbeNix_Vote();
			}

		}
		/// <summary>
		/// A missing or non-numeric vid gives 0, because TryParse sets id to 0 when parsing fails.
		/// </summary>
		private int VoteId()
		{
			int id;
			int.TryParse(Request["vid"], out id);
			return id;
		}
		private void SelbeNix_Vote()
		{
			rd = DA.dataReader("select * from Lb_Vote where Lb_Vote.v_id="+VoteId()+"");			
			if(rd.Read())
			{
				SelbeNix_Title.Text= rd["v_title"].ToString();				
				// The box is checked only when v_index is 1; otherwise it keeps its default state.
				int voteindex = (int)rd["v_index"];
				if(voteindex == 1)
				Is_Index.Checked=true;
			}
			rd.Close();
			rd= DA.dataReader("select * from Lb_VoteOption where o_vid="+VoteId()+"");
			while(rd.Read())
			{
				// Each option goes on its own line, the format LbVoteEdit later splits.
				LbNew_Vote.Text += rd["o_option"].ToString()+"\n";				
			}
			rd.Close();
			
		}

		private void LbVoteEdit()
		{
			string SelbeNixTitle = SelbeNix_Title.Text.ToString().Replace("'", "''");
			if(Is_Index.Checked)
			{	
				LbVoteIndex = 1;
			}
			else
			{	
				LbVoteIndex = 0;
			}
			String sql = "update Lb_Vote set v_title='"+SelbeNixTitle+"',v_index="+LbVoteIndex+" where v_id="+VoteId()+"";
			DA.executeSql(sql);
			// Options are deleted before being reinserted, so an empty options box leaves the vote
			// with no options.
			string sql1 = "delete from Lb_VoteOption where o_vid= "+VoteId()+"";
			DA.executeSql(sql1);
			// Parsing matches the add page: single quotes are removed, the text is split on CRLF,
			// and empty or single-space lines are skipped.
			string text=Request.Form["LbNew_Vote"].Replace("'","");
			string[] options=System.Text.RegularExpressions.Regex.Split(text, "\r\n");			
			for(int i=0;i<options.Length;i++)
			{
				if(options[i]!=""&&options[i]!=" ")
				{
				string sql2 = "insert into Lb_Voteoption([o_option],[o_vid])values('"+options[i]+"',"+VoteId()+");";
				DA.executeSql(sql2);
				}
				
			}					
			// After the alert the script returns to the vote list.
			Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('修改成功');location.href=('admin_vote.aspx');</script>"); 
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
		{	if (Page.IsValid == true)
			LbVoteEdit();
		}
	}
}
