/*
 * Shared admin helpers. Sign seals the login cookie and UserInfo verifies it; grade and verName
 * read only a verified cookie, and CheckCookies redirects when the grade falls short. The rest
 * strips tags, trims summaries, reads a single value through DA and draws centred thumbnails.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using news.DAL;

namespace news.app
{
	/// <summary>
	/// 后台权限、文本处理与缩略图
	/// </summary>
	public class APP
	{
		//登录时给 UserInfo cookie 签名，用户名与等级改动后签名即不符
		public static void Sign(HttpCookie cookie)
		{
			// The sealed text is username and grade joined by a newline, under the purpose
			// UserInfo, so both values must already be in the cookie when this runs.
			cookie.Values.Add("sign", HttpServerUtility.UrlTokenEncode(MachineKey.Protect(Encoding.UTF8.GetBytes(cookie.Values["username"] + "\n" + cookie.Values["grade"]), "UserInfo")));
		}

		//签名相符的 UserInfo cookie，否则为 null
		public static HttpCookie UserInfo
		{
			get
			{
				HttpCookie cookie = HttpContext.Current.Request.Cookies["UserInfo"];
				try
				{
					// A missing or altered sign fails to decode or unprotect and lands in the
					// catch, giving null. A payload that no longer matches also gives null:
					// changing grade=1 to grade=3 changes the expected text but not the sign.
					if (cookie != null && Encoding.UTF8.GetString(MachineKey.Unprotect(HttpServerUtility.UrlTokenDecode(cookie.Values["sign"]), "UserInfo")) == cookie.Values["username"] + "\n" + cookie.Values["grade"])
						return cookie;
				}
				catch (Exception) {}
				return null;
			}
		}

		//用户等级：1 录入员，2 审核员，3 管理员
		public static int grade
		{
			get
			{
				HttpCookie cookie = UserInfo;
				// With no verified cookie or an unparseable grade the result is 0, so
				// CheckCookies(1) redirects.
				int g = 0;
				if (cookie != null)
					int.TryParse(cookie.Values["grade"], out g);
				return g;
			}
		}

		public static string verName
		{
			get
			{
				HttpCookie cookie = UserInfo;
				return cookie == null ? "" : cookie.Values["username"];
			}
		}

		//等级不够则转到登录页
		public static void CheckCookies(int needGrade)
		{
			// Redirect with one argument ends the response, so page code after the call does not
			// run.
			if (grade < needGrade)
				HttpContext.Current.Response.Redirect("admin_login.aspx");
		}

		public static string ParseTags(string html)
		{
			return Regex.Replace(html, "<[^>]*>", "");
		}

		//列表中的内容摘要
		public static string Format(string text)
		{
			text = text.Replace("&nbsp;", " ").Trim();
			// A 150-character text gives the first 100 plus "...", 103 in all; one of exactly 100
			// stays whole.
			return text.Length > 100 ? text.Substring(0, 100) + "..." : text;
		}

		public static string getString(string sql)
		{
			System.Data.DataTable dt = DA.dataTable(sql);
			return dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString();
		}

		public static int getInt(string sql)
		{
			string s = getString(sql);
			// No row, or a DBNull whose ToString is empty, gives 0; any other non-numeric value
			// makes int.Parse throw.
			return s == "" ? 0 : int.Parse(s);
		}

		//按 width x height 在背景色上生成缩略图，按 contentType 保存
		public static void myGetThumbnailImage(string contentType, string source, string target, int width, int height, string background)
		{
			using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read))
			using (Image image = Image.FromStream(input))
			using (Bitmap thumb = new Bitmap(width, height))
			using (Graphics g = Graphics.FromImage(thumb))
			{
				// The scale only shrinks. An 800x300 image into 600x450 takes min(0.75, 1.5)=0.75,
				// so it is drawn 600x225 at y=(450-225)/2=112. A 200x100 image keeps its size and
				// is centred.
				double scale = Math.Min(1.0, Math.Min((double)width / image.Width, (double)height / image.Height));
				int w = (int)(image.Width * scale), h = (int)(image.Height * scale);
				g.Clear(ColorTranslator.FromHtml(background));
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(image, (width - w) / 2, (height - h) / 2, w, h);
				using (FileStream output = new FileStream(target, FileMode.Create))
					thumb.Save(output, contentType == "image/gif" ? ImageFormat.Gif : ImageFormat.Jpeg);
			}
		}
	}
}
