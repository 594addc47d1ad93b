/*
 * Builds static pages. GetPath gives scheme, host, port and application root with no trailing
 * slash, and Transformhtml downloads an address and writes its bytes to a file, creating the
 * folder first.
 */
using System;
using System.IO;
using System.Net;
using System.Web;

namespace news.temp
{
	/// <summary>
	/// 生成静态页面
	/// </summary>
	public class templet
	{
		//站点的基本地址
		public static string GetPath()
		{
			HttpRequest request = HttpContext.Current.Request;
			return request.Url.GetLeftPart(UriPartial.Authority) + request.ApplicationPath.TrimEnd('/');
		}

		//取得页面并写入文件
		public static void Transformhtml(string address, string file)
		{
			byte[] page = new WebClient().DownloadData(address);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, page);
		}
	}
}
