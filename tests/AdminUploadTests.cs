/*
 * Tests static-page generation for a class, the admin picture upload with and without a thumbnail,
 * and the editor's picture and table dialogs, all against the one running site shared through the
 * "site" collection. Each test drives a Browser through the pages, then checks both the HTML
 * answers and the files the site wrote under Root/src. Rows are inserted straight into the
 * database with site.Sql. A random tag keeps names and paths apart from rows left by earlier tests
 * in the same database.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Every class in the "site" collection shares one Site instance, and xUnit runs the tests of one
/// collection one after another, so tests can read rows back by name without racing each other.
/// </summary>
[Collection("site")]
public class AdminUploadTests
{
	readonly Site site;
	public AdminUploadTests(Site site) { this.site = site; }

	/// <summary>
	/// Maps a site-relative path to where the site writes it on disk, e.g. "upfile/1.gif" becomes
	/// Root/src/upfile/1.gif.
	/// </summary>
	string Local(string path) { return Path.Combine(site.Root, "src", path); }

	[Fact]
	public void StaticPagesAreWrittenOneArticleAStepForTheChosenClass()
	{
		// Eight hex digits of a new GUID make this run's class names, titles and output folder
		// unique.
		string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
		// Two classes: one holds two checked articles, one of them a folder deeper, and the other
		// stays empty for the no-data case at the end.
		site.Sql("insert into Lb_Class(C_Name) values('静态" + tag + "'); insert into Lb_Class(C_Name) values('空类" + tag + "');"
			+ "insert into SelbeNix(n_cid,n_title,n_content,n_check,n_path) select C_Id,'静态甲" + tag + "','正文',1,'Article/" + tag + "/a.html' from Lb_Class where C_Name='静态" + tag + "';"
			+ "insert into SelbeNix(n_cid,n_title,n_content,n_check,n_path) select C_Id,'静态乙" + tag + "','正文',1,'Article/" + tag + "/b/b.html' from Lb_Class where C_Name='静态" + tag + "';");
		var b = site.Login();
		b.Get("admin_gethtml.aspx");
		// The dropdown takes the class id read back from the database, since ids depend on what
		// earlier tests inserted.
		b.Post("Button2", ("DropDownList1", site.Sql("select C_Id from Lb_Class where C_Name='静态" + tag + "'")));
		int steps = 0;
		// Each answer carries a refresh URL to admin_runhtml with the next step. Following it
		// writes one more article. The cap of 5 makes a broken chain fail the test instead of
		// looping forever.
		for (; !b.Html.Contains("全部转换成功!") && steps < 5; steps++)
			b.Get(Regex.Match(b.Html, "URL=(admin_runhtml[^']*)'").Groups[1].Value);
		// Two articles take exactly two followed steps before the success text appears, one
		// article per step.
		Assert.Equal(2, steps);
		// needs show.aspx: the written file is the article page
		Assert.Contains("静态甲" + tag, File.ReadAllText(Local("Article/" + tag + "/a.html")));
		Assert.Contains("静态乙" + tag, File.ReadAllText(Local("Article/" + tag + "/b/b.html")));
		// the written page's addresses resolve against the site root, as a browser reads them
		string page = b.Get("Article/" + tag + "/b/b.html");
		// Resolves the page's base href against the page's own address, as a browser would; the
		// host name only serves the resolving.
		var at = new Uri(new Uri("http://site/Article/" + tag + "/b/b.html"), Regex.Match(page, "<base href=\"([^\"]*)\"").Groups[1].Value);
		// Resolves the first link captured by pattern against the base and fetches its path
		// relative to the test client's address by dropping the leading slash.
		Func<string, string> follow = pattern => b.Get(new Uri(at, Regex.Match(page, pattern).Groups[1].Value).PathAndQuery.TrimStart('/'));
		Assert.StartsWith("/* default skin */", follow("<link rel=\"stylesheet\" type=\"text/css\" href=\"([^\"]+)\""));
		Assert.Contains("id=\"board\"", follow("<a href=\"([^\"]+)\">首页</a>"));

		b.Get("admin_gethtml.aspx");
		// The class with no articles gets an alert instead of a refresh chain.
		b.Post("Button2", ("DropDownList1", site.Sql("select C_Id from Lb_Class where C_Name='空类" + tag + "'")));
		Assert.Contains("没有数据!", b.Alerts());
	}

	// Width and height from a GIF or PNG header.
	static (int, int) Size(byte[] d)
	{
		// A GIF keeps width and height little-endian at bytes 6 to 9. A PNG keeps them big-endian
		// in its header chunk, and only the low two bytes of each (18-19, 22-23) are read.
		// Example: width 300 in a GIF is bytes 44 and 1, and 44 | 1 << 8 = 300.
		return d[0] == 'G' ? (d[6] | d[7] << 8, d[8] | d[9] << 8) : (d[18] << 8 | d[19], d[22] << 8 | d[23]);
	}

	[Fact]
	public void PictureUploadKeepsJpgOrGifAndMakesThumbnailForTwo()
	{
		var b = site.Login();
		// Type=two yields a thumbnail and Type=one does not, as the assertions below show.
		b.Get("upFile.aspx?Type=two");
		b.Post("btnUp", ("upFile1", new Upload("upFile1", "a.gif", Site.Gif(300, 200), "image/gif")));
		// The answer starts with the stored path; the numeric file name is captured for the file
		// checks.
		string name = Regex.Match(b.Html, "^upfile/(\\d+\\.gif)上传成功!").Groups[1].Value;
		Assert.Equal((300, 200), Size(File.ReadAllBytes(Local("upfile/" + name))));
		// The thumbnail has the same name with an "s" in front; from this 300x200 source it comes
		// out 120x100.
		Assert.Equal((120, 100), Size(File.ReadAllBytes(Local("upfile/s" + name))));
		Assert.Contains("Lb_TitlePic.value='upfile/s" + name + "'", b.Html);

		b.Get("upFile.aspx?Type=one");
		// An upper-case .JPG name is accepted even though the bytes are a GIF.
		b.Post("btnUp", ("upFile1", new Upload("upFile1", "b.JPG", Site.Gif(40, 30), "image/jpeg")));
		name = Regex.Match(b.Html, "^upfile/(\\d+\\.JPG)上传成功!").Groups[1].Value;
		Assert.True(File.Exists(Local("upfile/" + name)));
		Assert.False(File.Exists(Local("upfile/s" + name)));
		Assert.Contains("Lb_TitlePic.value='upfile/" + name + "'", b.Html);

		// Counts the files before the refused PNG, so the next check can show nothing was written.
		int count = Directory.GetFiles(Local("upfile")).Length;
		b.Get("upFile.aspx?Type=two");
		b.Post("btnUp", ("upFile1", new Upload("upFile1", "c.png", Site.Gif(40, 30), "image/png")));
		Assert.Contains("对不起！785请您选择jpg或者gif格式的图片！", b.Alerts());
		Assert.Equal(count, Directory.GetFiles(Local("upfile")).Length);

		// a file that is no picture makes no thumbnail, and says so
		b.Get("upFile.aspx?Type=two");
		// Three bytes under a .gif name still get a numbered path in the answer, but with the
		// failure message.
		b.Post("btnUp", ("upFile1", new Upload("upFile1", "d.gif", new byte[] { 1, 2, 3 }, "image/gif")));
		Assert.Matches("^upfile/\\d+\\.gif上传失败!", b.Html);
	}

	[Fact]
	public void EditorDialogsUploadPictureAndOpenTableDialog()
	{
		// A fresh browser with no login reaches the editor dialog.
		var b = new Browser(site);
		b.Get("galrera/UpLoad_img.aspx");
		b.Post("btnUpload", ("src", new Upload("src", "a.gif", Site.Gif(50, 40), "image/gif")));
		// The dialog reports the stored name in a script assignment to arr['filename'].
		string name = Regex.Match(b.Html, "arr\\['filename'\\]='(\\d+\\.gif)'").Groups[1].Value;
		Assert.Equal((50, 40), Size(File.ReadAllBytes(Local("galrera/upimage/" + name))));

		b.Get("galrera/UpLoad_img.aspx");
		b.Post("btnUpload", ("src", new Upload("src", "a.txt", new byte[] { 65 }, "text/plain")));
		Assert.Contains("对不起！请您选择jpg或者gif格式的图片！", b.Alerts());

		Assert.Contains("插入表格", b.Get("galrera/ftb_inserttable.aspx"));
	}
}
