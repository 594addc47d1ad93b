/*
 * Receives one uploaded image from a file input and saves it under the upimage folder with a name
 * made from the current time plus a random number. Only .jpg or .gif extensions are accepted, all
 * lower case or all upper case. The result goes back to the parent window by script; the button
 * click handler does all the work.
 */
namespace galrera
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;

	/// <summary>
	///		UpLoad_img 的摘要说明。
	/// </summary>
	public class UpLoad_img : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnUpload;
		protected System.Web.UI.HtmlControls.HtmlInputFile src;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnUpload_Click(object sender, System.EventArgs e)
		{
			// An empty posted file name means nothing was chosen, so the else branch only closes
			// the parent window.
			if(src.PostedFile.FileName!="")
			{
				string filename=Path.GetFileName(src.PostedFile.FileName); 
				// Path.GetExtension keeps the dot, so the checks below compare against ".jpg" and
				// the like; mixed case such as ".Jpg" is refused.
				string temp=Path.GetExtension(filename);

				if (temp!=".jpg" && temp!=".gif" && temp!=".JPG" && temp!=".GIF") 
				{
					Response.Write("<script language='javascript'> alert('对不起！请您选择jpg或者gif格式的图片！');window.parent.close();</script>"); 
				}
				else
				{
					// 生成随机的文件名
					string filePath=DateTime.Now.ToString().Replace(" ","").Replace(":","").Replace("-","").Replace("/","");
					System.Random ran=new Random();
					// Next(100) appends 0 to 99 without padding, e.g. "7" or "42", before the
					// extension.
					filePath+=ran.Next(100).ToString();
					filePath+=temp;		
					// 保存图片
					src.PostedFile.SaveAs(System.Web.HttpContext.Current.Server.MapPath("upimage\\" +filePath));
					// The saved name reaches the caller as arr['filename'] on
					// window.parent.returnValue, set just before the window closes.
					Response.Write("<script>var arr = new Array();arr['filename']='"+ filePath +"';window.parent.returnValue = arr;window.parent.close();</script>");
				}
			}
			else
			{
				Response.Write("<script language='javascript'> window.parent.close();</script>");
			}

		}
	}
}
