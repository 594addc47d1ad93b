/*
 * Shows the newest vote marked v_index=1 with its options as radio buttons, and records one vote
 * per browser. SelbeNixVote must run before SelbeNixVoteOption, because the vote id travels
 * through Session["vid"]. The option query, Button1_Click and the results page all read that
 * value. A Voted cookie holding the last vote id blocks a repeat vote on that same vote.
 */
namespace Selbenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Security.Cryptography;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls.WebParts;
	using news.DAL;


	/// <summary>
	///		vote 的摘要说明。
	/// </summary>
	public class vote : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected string LbVotetitle ;
		protected int vid;
		protected OleDbDataReader dr1;
		protected OleDbDataReader rd;
		protected DataTable dt1;
		protected DataTable dt2;
		protected System.Data.DataSet ds;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			SelbeNixVote();                         //显示投票标题
			SelbeNixVoteOption();                   //显示投票选项
		}

		private void SelbeNixVote()     //读取记录
		{
			// Ordered newest first by v_stime, so the single Read takes the latest indexed vote.
			rd = DA.dataReader("select * from Lb_Vote where v_index=1 order by v_stime desc");
			if(rd.HasRows)
			{
				rd.Read();
				LbVotetitle=rd.GetString(1);
				// Column 0 holds the vote id and column 1 the title; with no row, vid becomes 0
				// and the option query finds nothing.
				Session["vid"]=rd.GetValue(0).ToString();
			}
			else
			{
				Session["vid"]=0;
				Response.Write("暂时没有记录");
			}
			rd.Close();
		}

		private void SelbeNixVoteOption()     //读取记录
		{
			rd = DA.dataReader("select * from Lb_VoteOption where o_vid=" + Session["vid"] + "");
			if(rd.HasRows)
			{
				// The list is rebuilt on every load, postbacks included, so its ID radio1 matches
				// the Request.Form key that Button1_Click reads.
				RadioButtonList VoteOption=new RadioButtonList();
				while(rd.Read())
				{   
					VoteOption.Items.Add(rd.GetString(1));
				}
				rd.Close();
				// The first option is preselected, so a posted form always carries a choice.
				VoteOption.SelectedIndex=0;
				VoteOption.ID="radio1";
				PlaceHolder1.Controls.Add(VoteOption);

			}
			else
				Response.Write("暂时没有记录");
			rd.Close();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e) //更新数据
		{
			// A vote counts only when there is no Voted cookie or its voteId differs from the
			// current vid.
			if(Request.Cookies["Voted"]==null||int.Parse(Request.Cookies["Voted"].Values["voteId"].ToString())!=int.Parse(Session["vid"].ToString()))
			{
				rd = DA.dataReader("select * from Lb_VoteOption where o_vid=" + Session["vid"] + "");
				if(rd.HasRows)
				{  
					while(rd.Read())
					{
						// The posted option text is matched against o_option; the first match is
						// incremented and the loop stops.
						if(Request.Form["radio1"]==rd["o_option"].ToString())
						{
							// The id is taken before the reader closes, because the update runs as
							// a separate call.
							int id=(int)rd["o_id"];
							rd.Close();

							DA.executeSql("update Lb_VoteOption set o_count=o_count+1 where o_id=" + id + "");
							Response.Write("<script>alert('投票成功');window.open('voteview.aspx','_blank','width=600,height=300')</script>");
							break;
						}
					}
					rd.Close();
				}
				else
					Response.Write("暂时没有记录");
				rd.Close();

				// The cookie is written even when no option matched, and its Expires is set to
				// DateTime.MaxValue.
				HttpCookie voted=new HttpCookie("Voted");   
				voted.Values.Add("voteId",Session["vid"].ToString());
				voted.Expires=DateTime.MaxValue;
				Response.AppendCookie(voted);
			}
			else
			{
				this.Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('你已经投了票');location.href=('index.aspx');</script>");		
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.open('voteview.aspx','_blank','width=600,height=300')</script>");
		}
	}
}
