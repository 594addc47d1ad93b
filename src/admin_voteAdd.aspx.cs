/*
 * Admin form that adds a poll. The title and front-page flag go into Lb_Vote, then each non-blank
 * line of the options box becomes an Lb_Voteoption row tied to the new vote. Data access goes
 * through the static DA helpers. The new vote's id is taken as the largest v_id, read right after
 * the insert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using news.app;
using news.DAL;
using System.Data.OleDb;

namespace Selbenix
{
	public class admin_voteAdd : System.Web.UI.Page
	{
		protected OleDbDataReader rd;
		protected RequiredFieldValidator required1;
		protected TextBox LbNew_Vote;
		protected TextBox SelbeNix_Title;
		protected CheckBox Is_Index;		
		protected Button Submit;
		protected RequiredFieldValidator CheckBody;
		protected int vid1,LbVoteIndex;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			APP.CheckCookies(3);
		}
		private void LbVoteAdd()
		{
			// Single quotes in the title are doubled, while single quotes in the option text are
			// stripped out.
			string SelbeNixTitle = SelbeNix_Title.Text.ToString().Replace("'", "''");
			if(Is_Index.Checked)
			{	
				LbVoteIndex = 1;
			}
			else
			{	
				LbVoteIndex = 0;
			}
			string text=Request.Form["LbNew_Vote"].Replace("'","");
			// Splits on CRLF, so "Red\r\n\r\nBlue" yields "Red", "" and "Blue". The loop below
			// skips the empty entry and any line that is a single space.
			string[] options=System.Text.RegularExpressions.Regex.Split(text, "\r\n");
			string sql = "insert into Lb_Vote([v_title],[v_index])values('"+SelbeNixTitle+"',"+LbVoteIndex+");";
			DA.executeSql(sql);

			// This relies on the row just inserted having the largest v_id.
			rd = DA.dataReader("select max(v_id) as v1 from Lb_Vote");
			if(rd.Read()) 
			{	
				string v =rd.GetValue(0).ToString();
                vid1 =int.Parse(v);
			}
			rd.Close();
			for(int i=0;i<options.Length;i++)
			{
				if(options[i]!=""&&options[i]!=" ")
				{
				string sql1 = "insert into Lb_Voteoption([o_option],[o_vid])values('"+options[i]+"',"+vid1+");";
				DA.executeSql(sql1);
				}
				
			}					
			// The startup script shows an alert and reloads the add page.
			Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('添加成功');location.href=('admin_voteadd.aspx');</script>"); 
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
		{		if (Page.IsValid == true)
			{LbVoteAdd();}
		}
	}
}
