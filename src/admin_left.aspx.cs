/*
 * After calling news.app.APP.CheckCookies(1), copies APP.grade and APP.verName into public fields
 * that the page markup can read.
 */
namespace Selbenix {
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using news.DAL;
	public class admin_left : System.Web.UI.Page {
		public int grade;
		public string LbVerName;
		public string LbVerEmail;
		public string LbVerUrl;

		private void Page_Load(object sender, System.EventArgs e) {
			news.app.APP.CheckCookies(1);
			grade = news.app.APP.grade;
			LbVerName = news.app.APP.verName;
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
