using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Data.OleDb;
namespace webUI {
	/// <summary>
	/// Global 的摘要说明。
	/// </summary>
	public class Global : System.Web.HttpApplication {
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global() {
			InitializeComponent();
		}
		/// <summary>
		/// 应用程序启动时触发
		/// </summary>
		protected void Application_Start(Object sender, EventArgs e) {}
		/// <summary>
		/// 新会话开始时触发
		/// </summary>
		protected void Session_Start(Object sender, EventArgs e) {}
		/// <summary>
		/// 每次请求开始时触发
		/// </summary>
		protected void Application_BeginRequest(Object sender, EventArgs e) {
	}
		/// <summary>
		/// 每次请求结束时触发
		/// </summary>
		protected void Application_EndRequest(Object sender, EventArgs e) {}
		/// <summary>
		/// 用户验证时触发，此处可在提供自定义的安全服务。
		/// </summary>
		protected void Application_AuthenticateRequest(Object sender, EventArgs e) {}
		/// <summary>
		/// 应用程序出错时触发
		/// </summary>
		protected void Application_Error(Object sender, EventArgs e) {}
		/// <summary>
		/// 会话结束时触发
		/// </summary>
		protected void Session_End(Object sender, EventArgs e) {}
		/// <summary>
		/// 应用程序结束时触发
		/// </summary>
		protected void Application_End(Object sender, EventArgs e) {}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
