/*
 * User control that fills a label with the site footer on each load: the sixth column of the first
 * Lb_Setup row, followed by a fixed link.
 */
using System;
using System.Web.UI.WebControls;
using news.app;
using news.DAL;
using System.Data;
using System.Data.OleDb;

namespace Selbenix
{
	public class bottom : System.Web.UI.UserControl
	{
		protected Label Label1;
		protected string Lb_Copyright="";


		private void Page_Load(object sender, System.EventArgs e)
		{			
  			Lb_bottom();
		}
        
		private void Lb_bottom()
		{
			DataTable setup = DA.dataTable("select * from Lb_Setup");
			// Rows[0] requires at least one Lb_Setup row, and column 5 is read by position, so
			// column order matters. Label text renders as-is, so the value may carry HTML.
			Lb_Copyright=setup.Rows[0][5].ToString();
			Lb_Copyright +="<p><a href=http://www.daltania.com target=_blank>Powered by selbenix</a>";
			Label1.Text = Lb_Copyright;
			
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
