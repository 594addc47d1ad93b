/*
 * Shows the current poll and records votes. On every request, postbacks included, it loads the
 * newest Lb_Vote row with v_index=1, stores its id in Session["vid"], and builds that poll's
 * options as a RadioButtonList inside PlaceHolder1. A vote is matched by the posted option text
 * and adds one to that option's o_count. A "Voted" cookie holding the poll id makes a second vote
 * on the same poll from that browser show a message instead of counting.
 */
namespace Selbenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using news.DAL;

	public class lbvote : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected string LbVotetitle;
		protected int vid;
		protected System.Web.UI.WebControls.Label VoteError;
		protected System.Web.UI.HtmlControls.HtmlInputButton AddVote1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Result1;
		protected System.Data.OleDb.OleDbDataReader dr1;
		protected System.Data.OleDb.OleDbDataReader rd;
		protected System.Data.DataTable dt1;
		protected System.Data.DataTable dt2;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Result1 is given the client-side dovote() check only on the first request.
			if(!Page.IsPostBack)
				Result1.Attributes.Add("OnClick","return dovote();");
			SelbeNixVote();
			SelbeNixVoteOption();
		}
		private void SelbeNixVote()
		{
			// Column 0 is taken as the poll id and column 1 as its title. When no poll exists,
			// both buttons are hidden, and Session["vid"] keeps any value it already had.
			rd=DA.dataReader("select * from Lb_Vote where v_index=1 order by v_stime desc");
			if(rd.Read())
			{
				LbVotetitle=rd.GetString(1);	
				Session["vid"]=rd.GetValue(0).ToString();
			}
			else
			{
				VoteError.Text="暂时没有记录";
				AddVote1.Visible=false;
				Result1.Visible=false;
			}
			rd.Close();
		}
		private void SelbeNixVoteOption()
		{
			if(Session["vid"]!=null)
			{
				// The join limits the options to a poll that still has v_index=1. Column 1 of each
				// row is the option text.
				rd=DA.dataReader("select * from Lb_VoteOption inner join Lb_Vote on Lb_VoteOption.o_vid=Lb_Vote.v_id where Lb_Vote.v_index=1 and Lb_VoteOption.o_vid="+Session["vid"]+"");
				RadioButtonList radio=new RadioButtonList();
				while(rd.Read())
				{
					radio.Items.Add(rd.GetString(1));
					// These settings repeat for each row, but the result is one list, "radio1",
					// with the first option preselected. With no rows the list is never added.
					radio.SelectedIndex=0;
					radio.ID="radio1";
					PlaceHolder1.Controls.Add(radio);
				}
				rd.Close();
			}
			else
				VoteError.Text="暂时没有记录";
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
			this.AddVote1.ServerClick += new System.EventHandler(this.AddVote1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void AddVote1_ServerClick(object sender, System.EventArgs e)
		{

			// A vote counts when there is no "Voted" cookie or the cookie names another poll.
			// Session["vid"] must be set, which SelbeNixVote does when a poll exists.
			if(Request.Cookies["Voted"]==null || Request.Cookies["Voted"].Values["voteId"].ToString()!=Session["vid"].ToString())
			{
				string str,strvid;
				int vo_id;
				strvid="select * from Lb_VoteOption where o_vid="+Session["vid"]+"";
				rd=DA.dataReader(strvid);
				while(rd.Read())
				{
					// The posted field name "lbvote2$radio1" matches only when this control is
					// placed on the page with the id lbvote2.
					if(Request.Form["lbvote2$radio1"]==rd["o_option"].ToString())
					{
						vo_id=(int)rd["o_id"];		
						// The reader is closed before the update runs, and closed again after the
						// loop whether or not an option matched.
						rd.Close();
						str="update Lb_VoteOption set o_count=o_count+1 where o_id="+vo_id+"";
						DA.executeSql(str);

						Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('投票成功');location.href=('index.aspx');</script>");
						break;
					}
				}
				rd.Close();
				// The cookie is written even if no option matched. Its DateTime.MaxValue expiry
				// keeps it in the browser.
				HttpCookie voted=new HttpCookie("Voted");
				voted.Values.Add("voteId",Session["vid"].ToString());
				voted.Expires=DateTime.MaxValue;
				Response.AppendCookie(voted);
			}
			else if(int.Parse(Request.Cookies["Voted"].Values["voteId"].ToString())==int.Parse(Session["vid"].ToString()))
				this.Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('你已经投了票');location.href=('index.aspx');</script>");
		}
	}
}
