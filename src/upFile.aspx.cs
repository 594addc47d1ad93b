/*
 * Handles an image upload popup. After a cookie check on load, the button click builds a name from
 * the current time plus a four-digit random suffix and checks the extension. It then saves the
 * file under upfile and writes script that fills the opener's Lb_TitlePic field and pastes an img
 * tag into its content1 editor. When the Type request value is "two", it also saves a 120x100
 * thumbnail with an "s" prefix and puts that thumbnail path into the title field. The fields carry
 * values between the steps of one request.
 */
namespace Selbenix
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.UI;
	using news.DAL;
	using news;
	
	/// <summary>
	///		upFile 的摘要说明。
	/// </summary>
	public class upFile : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnUp;
		protected string imagePath ;
		protected string imageType ;
		protected string mPath;
		protected string imageName ;
		protected string number	 ;
		protected string time1   ;
		protected string time2;
		protected int IsIndexPic = 0;
		protected int Ispic = 0;
		protected HtmlInputFile upFile1;

		protected Conn conn = new Conn();
		protected string time3;
		protected System.Web.UI.WebControls.Button cha;
		private System.Drawing.Image image;
		private System.Drawing.Image newimage;
		private System.Drawing.Image.GetThumbnailImageAbort callback = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every load, before any click handler.
			news.app.APP.CheckCookies(1);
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
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			this.ID = "upFile";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			// Chooses the mode: "two" adds a thumbnail, and any other value uploads only.
			string type=Request["Type"].ToString();//返回 生成缩略图 图片类型

			Random r = new Random();
			// Next(1,9999) gives 1 to 9998; the padding below makes four digits, e.g. 7 becomes
			// "0007" and 42 becomes "0042".
			number=r.Next(1,9999).ToString();
			if(number.Length<2)
			{
				number="000"+number;
			}
			else if(number.Length<3)
				number="00"+number;
			else if(number.Length<4)
				number="0"+number;

			// Removes colons, hyphens, spaces and slashes from the default string form of the
			// current time.
			time1 =System.DateTime.Now.ToString().Replace(":","").Replace("-","").Replace(" ","").Replace("/","");
			imageName=time1+number;


			if(upFile1.PostedFile.FileName!="")
			{
				imagePath = upFile1.PostedFile.FileName;
				// Takes the text after the last dot; with no dot, LastIndexOf gives -1, so the
				// whole path is taken and normally fails the check below.
				imageType = imagePath.Substring(imagePath.LastIndexOf(".")+1);
				imageName =imageName+"."+imageType;

				if (imageType!="jpg" && imageType!="gif" && imageType!="JPG" && imageType!="GIF") 
				{
					Response.Write("<script language='javascript'> alert('对不起！785请您选择jpg或者gif格式的图片！');</script>");
				}
				else
				{
					try
					{
						mPath=Server.MapPath("upfile");
						upFile1.PostedFile.SaveAs(mPath+"\\"+imageName);
				
						string p=@"upfile/"+imageName;
						// The relative path is written to the response ahead of any script, in
						// both branches.
						Response.Write(p);
						if(type=="two")//如果是缩略图
						{
							//获取图片大小 限定高宽
							image=System.Drawing.Image.FromFile(mPath+"/"+imageName);

							int w=120;
							int h=100;
							// GetThumbnailImage scales to exactly 120 by 100, whatever the source
							// aspect ratio.
							newimage=image.GetThumbnailImage(w,h,callback,IntPtr.Zero);
							// The thumbnail sits beside the original, e.g. upfile/s plus the same
							// name.
							newimage.Save(Server.MapPath("upfile")+"/s"+imageName);
							// Disposing releases the file that Image.FromFile keeps open.
							image.Dispose();
							newimage.Dispose();
							Response.Write("上传成功!");
							string k="upfile/s"+imageName;
							Response.Write("<script>opener.window.document.postform.Lb_TitlePic.value='"+k+"';</script>");
							Response.Write("<script>opener.content1.focus();opener.content1.document.selection.createRange().pasteHTML('<img src="+p+">');opener.content1.focus();</script>");

						}
						else
						{
							Response.Write("上传成功!");
							Response.Write("<script>opener.window.document.postform.Lb_TitlePic.value='"+p+"';</script>");

							Response.Write("<script>opener.content1.focus();opener.content1.document.selection.createRange().pasteHTML('<img src="+p+">');opener.content1.focus();</script>");

						}
						Response.Write("<script>self.close();</script>");
					}
					catch
					{
						// Any exception from saving, loading or thumbnailing ends here; a file
						// that was already saved stays on disk.
						Response.Write("上传失败!");
					}
				}

			}
		}

	}
}
