/*
 * Renders results for the vote whose id is in Session["vid"] as an HTML table written straight to
 * the response. LbVoteView is public and is not called from Page_Load. It sums o_count and prints
 * the title row, then one row per option with a bar whose width is that option's share of 300
 * pixels. Any exception ends in a single message.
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
	///		voteview 的摘要说明。
	/// </summary>
	public class voteview : System.Web.UI.Page
	{
		protected OleDbDataReader rd;
		protected OleDbDataReader rd2;
		protected int total;
		protected string share;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		public void LbVoteView()
		{

			try
			{  
				rd = DA.dataReader("select sum(o_count) as s1 from Lb_VoteOption where o_vid=" + Session["vid"] + "");
				rd.Read();                          
				string num=rd.GetValue(0).ToString();
				// With no option rows, SUM yields DBNull, ToString gives an empty string and
				// int.Parse throws into the catch.
				total=int.Parse(num);
				rd.Close();

				rd = DA.dataReader("select * from Lb_Vote where v_id=" + Session["vid"] + "");
				rd.Read();
				string t=(string)rd["v_title"];
				Response.Write("<table width='550' class='border'  cellSpacing='0' cellPadding='0'align='center'  border='0'><tr  height='25'><td colspan='3' align='center' class='title'>" + t + "</td></tr><tr height='10'><td  class='tdbg' colspan='3'></td></tr>");
				rd.Close();

				rd = DA.dataReader("select * from Lb_VoteOption where o_vid=" + Session["vid"] + "");
				if(rd.HasRows)
				{
					while(rd.Read())
					{
						int c=(int)rd["o_count"];

						// Float division, e.g. 3 of 12 votes gives 0.25, shown with the percent
						// format and drawn 75 pixels wide.
						float f=(float)c/(float)total;
						// An option with no votes shows a text message instead of a percentage.
						if(c==0)
						{
							share="还没有人投票";
						}
						else
						{
							share=f.ToString("p");
						}
						float len=f*300;
						Response.Write("<tr height='25'><td class='tdbg'>" + rd.GetString(1) + "</td><td class='tdbg'><img src='pic/voteBar_l.gif'/><img src='pic/voteBar_m.gif' height='20' width='" + len + "'/><img src='pic/voteBar_r.gif' /></td><td align='left' class='tdbg'>占:" + share + "　得[" + c + "]票</td></tr>");
					}
					rd.Close();
				}
				else
					Response.Write("暂时没有记录");

				// The footer prints the summed total after all option rows.
				Response.Write("<tr><td colspan='3' align='center' class='tdbg'>总投票人数：" + total + "</td></tr><tr height='10'><td  class='tdbg' colspan='3'></td></tr></table>");
			}
			catch
			{
				// Part of the table may already be written when this message appears.
				Response.Write("暂时没有记录");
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
