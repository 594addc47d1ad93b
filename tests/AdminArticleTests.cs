/*
 * Drives the admin news pages through a Browser against one shared Site, checking the HTML they
 * render and the rows they leave in the database. Helpers seed users and classes by SQL. Each test
 * uses its own titles and names, because all tests write to the same database. Covers login, the
 * frame menu, grade checks, the article list, adding, editing and reviewing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Tests in one xUnit collection share the Site fixture and do not run in parallel, so rows seeded
/// by one test are still there for the next.
/// </summary>
[Collection("site")]
public class AdminArticleTests
{
	readonly Site site;
	public AdminArticleTests(Site site) { this.site = site; }

	// A new admin user of that grade, logged in.
	Browser User(string name, int grade)
	{
		// The stored password is the uppercase hex MD5 of the name plus "pw"; for example,
		// frameclerk logs in with frameclerkpw.
		string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(name + "pw")));
		site.Sql($"insert into Lb_Admin(A_Name,A_Password,A_Grade) values('{name}','{md5}',{grade})");
		return site.Login(name, name + "pw");
	}

	string ClassId(string name)
	{
		site.Sql($"insert into Lb_Class(C_Name) values('{name}')");
		// max(C_Id) picks the newest row if the same name was inserted earlier.
		return site.Sql($"select max(C_Id) from Lb_Class where C_Name='{name}'");
	}

	/// <summary>
	/// Reads the pager label, for example 第2页/共2页, from the CurrentPage span.
	/// </summary>
	static string Page(string html) => Regex.Match(html, "id=\"CurrentPage\">([^<]*)").Groups[1].Value;

	[Fact]
	public void AdminLoginChecksFieldsSetsCookieOrSaysWrong()
	{
		var b = new Browser(site);
		b.Get("admin_login.aspx");
		// Empty fields must bring back both required messages and no frame redirect.
		b.Post("Submit", ("userName", ""), ("passWord", ""));
		Assert.Contains("请输入用户名", b.Html);
		Assert.Contains("请输入密码", b.Html);
		Assert.DoesNotContain("admin_main.htm", b.Html);

		b.Post("Submit", ("userName", "admin"), ("passWord", "nottheone"));
		Assert.Contains("用户名或者密码错误", b.Alerts());
		Assert.DoesNotContain(b.Cookies.GetAllCookies(), c => c.Name == "UserInfo");

		b.Post("Submit", ("userName", "admin"), ("passWord", "admin"));
		Assert.Contains("top.location.href=('admin_main.htm')", b.Html);
		// The cookie carries username, grade and the URL-token sign, in that order.
		Assert.Matches("^username=admin&grade=3&sign=[\\w-]+$", b.Cookies.GetAllCookies().Single(c => c.Name == "UserInfo").Value);
	}

	[Fact]
	public void FrameShowsMenuByGradeAndCounts()
	{
		var clerk = User("frameclerk", 1);
		// Two news by the clerk, one pending and one with a picture, so UserNews on main.aspx must
		// read 2.
		site.Sql("insert into SelbeNix(n_cid,n_title,n_publisher,n_check,n_ispic) values(1,'框架一','frameclerk',0,1),(1,'框架二','frameclerk',1,0)");
		string frames = clerk.Get("admin_main.htm");
		Assert.Matches("<frame [^>]*src=\"admin_left.aspx\"", frames);
		Assert.Matches("<frame [^>]*src=\"main.aspx\"", frames);

		string left = clerk.Get("admin_left.aspx");
		Assert.Contains("<span id=\"LbVerName\">frameclerk</span>", left);
		Assert.Contains("href=\"admin_articleadd.aspx\"", left);
		Assert.Contains("href=\"admin_loginout.aspx\"", left);
		Assert.DoesNotContain("href=\"admin_checknews.aspx\"", left);
		Assert.DoesNotContain("href=\"admin_user.aspx\"", left);
		// Grade 2 gains the review link but not class admin; grade 3 must see all eleven pages
		// listed below.
		left = User("framereviewer", 2).Get("admin_left.aspx");
		Assert.Contains("href=\"admin_checknews.aspx\"", left);
		Assert.DoesNotContain("href=\"admin_class.aspx\"", left);
		left = site.Login().Get("admin_left.aspx");
		foreach (string page in new[] { "article", "checknews", "class", "classadd", "link", "setup", "skins", "user", "useradd", "vote", "voteadd" })
			Assert.Contains("href=\"admin_" + page + ".aspx\"", left);

		string main = clerk.Get("main.aspx");
		// Each count shown must equal the same count taken from the database, so rows left by
		// other tests do not break it.
		foreach (var (id, sql) in new[] { ("NewsCount", "SelbeNix"), ("NewsPicCount", "SelbeNix where n_ispic=1"),
			("NewsCheckCount", "SelbeNix where n_check=0"), ("InputUserCount", "Lb_Admin where A_Grade=1"),
			("CheckUserCount", "Lb_Admin where A_Grade=2"), ("AdminUserCount", "Lb_Admin where A_Grade=3") })
			Assert.Contains($"id=\"{id}\">{site.Sql("select count(*) from " + sql)}<", main);
		Assert.Contains("id=\"UserNews\">2<", main);
	}

	[Fact]
	public void LogoutExpiresCookieAndGoesToLogin()
	{
		var b = site.Login();
		b.Get("admin_loginout.aspx");
		Assert.Equal("admin_login.aspx", b.Url);
		// Expired cookies may remain in the jar; only an unexpired UserInfo would fail.
		Assert.DoesNotContain(b.Cookies.GetAllCookies(), c => c.Name == "UserInfo" && !c.Expired);
		b.Get("main.aspx");
		Assert.Equal("admin_login.aspx", b.Url);
	}

	[Fact]
	public void PagesSendVisitorsWithoutGradeToLogin()
	{
		foreach (var (page, grade) in new[] { ("main.aspx", 1), ("admin_left.aspx", 1), ("admin_articleadd.aspx", 1),
			("admin_article.aspx", 2), ("admin_articledit.aspx?nid=1&type=1", 2), ("admin_checknews.aspx", 2),
			("admin_class.aspx", 3), ("admin_classadd.aspx", 3), ("admin_link.aspx", 3), ("admin_setup.aspx", 3), ("admin_skins.aspx", 3),
			("admin_user.aspx", 3), ("admin_useradd.aspx", 3), ("admin_vote.aspx", 3), ("admin_voteadd.aspx", 3), ("admin_voteEdit.aspx?vid=1", 3),
			("admin_guest.aspx", 1), ("admin_reply.aspx?id=1", 1), ("admin_gethtml.aspx", 1), ("admin_runhtml.aspx", 1), ("upFile.aspx?Type=one", 1) })
			for (int g = 0; g <= 3; g++)
			{
				// a cookie made by hand, unsigned by the login, gives no grade
				var b = new Browser(site);
				// Grade 0 sends no cookie at all.
				if (g > 0)
					b.Cookies.Add(new Cookie("UserInfo", "username=visitor&grade=" + g, "/", "127.0.0.1"));
				b.Get(page);
				Assert.True(b.Url == "admin_login.aspx", page + " grade " + g);
			}
		// a clerk's signed cookie opens the clerk's pages, and no others once its grade is raised
		string signed = User("raisedclerk", 1).Cookies.GetAllCookies().Single(c => c.Name == "UserInfo").Value;
		// Raising grade=1 to grade=3 keeps the old sign, so the cookie no longer verifies and
		// admin_user.aspx redirects.
		foreach (var (value, page, url) in new[] { (signed, "main.aspx", "main.aspx"), (signed.Replace("grade=1", "grade=3"), "admin_user.aspx", "admin_login.aspx") })
		{
			var b = new Browser(site);
			b.Cookies.Add(new Cookie("UserInfo", value, "/", "127.0.0.1"));
			b.Get(page);
			Assert.Equal(url, b.Url);
		}
	}

	[Fact]
	public void ArticleListShowsCheckedNewsSearchesPagesAndDeletes()
	{
		string cid = ClassId("列表类");
		// A recursive query inserts 21 checked news dated on days 1 to 21, so number 21 is newest.
		// One pending row and one title with markup are added.
		site.Sql("with recursive c(i) as (select 1 union all select i+1 from c where i<21) insert into SelbeNix(n_cid,n_title,n_publisher,n_check,n_date)"
			+ $" select {cid},'列表新闻'||i||'号','admin',1,'2099-01-'||printf('%02d',i)||' 08:00:00' from c;"
			+ $"insert into SelbeNix(n_cid,n_title,n_check) values({cid},'列表待审新闻',0),({cid},'<b>列表标记</b>',1)");
		var b = site.Login();
		b.Get("admin_article.aspx");
		Assert.DoesNotContain("列表待审新闻", b.Html);
		// Newest first: 21 comes before 20.
		Assert.True(b.Html.IndexOf(">列表新闻21号<") < b.Html.IndexOf(">列表新闻20号<"));
		string id = site.Sql("select n_id from SelbeNix where n_title='列表新闻21号'");
		Assert.Contains($"<a href=show.aspx?nid={id} target=_blank>列表新闻21号</a></td><td>列表类</td>", b.Html);
		Assert.Contains($"<a href=admin_articledit.aspx?nid={id}&type=1>修改</a>", b.Html);
		// The markup title must appear escaped, not as bold text.
		Assert.Contains(" target=_blank>&lt;b&gt;列表标记&lt;/b&gt;</a>", b.Html);
		Assert.Contains("return confirm(&#39;确定删除选定记录吗?&#39;)", b.Html);
		Assert.DoesNotContain(">列表新闻1号<", b.Html);

		// Posting b3 as __EVENTTARGET from page 1 must land on page 2, where the oldest, number 1,
		// shows.
		b.Post(null, ("__EVENTTARGET", "b3"));
		Assert.StartsWith("第2页", Page(b.Html));
		Assert.Contains(">列表新闻1号<", b.Html);
		b.Post(null, ("__EVENTTARGET", "b1"));
		Assert.Contains(">列表新闻21号<", b.Html);
		b.Post(null, ("__EVENTTARGET", "Lb_jp"), ("Lb_jp", "2"));
		Assert.Contains(">列表新闻1号<", b.Html);

		b.Post("Submit", ("keyword", "列表新闻1"));
		Assert.Equal("第1页/共1页", Page(b.Html));
		// The keyword matches number 1 and 10 to 19, eleven titles, and excludes 2.
		Assert.Equal(11, Regex.Matches(b.Html, ">列表新闻1\\d*号<").Count);
		Assert.DoesNotContain(">列表新闻2号<", b.Html);

		// Deletes number 12 from the search results and checks that its row is gone.
		b.Click(">列表新闻12号<", "删除");
		Assert.Contains("删除成功", b.Alerts());
		Assert.Equal("0", site.Sql("select count(*) from SelbeNix where n_title='列表新闻12号'"));

		// the jump list pages through the search, not through all news
		b.Get("admin_article.aspx");
		b.Post("Submit", ("keyword", "列表"));
		b.Post(null, ("__EVENTTARGET", "Lb_jp"), ("Lb_jp", "2"));
		Assert.Equal("第2页/共2页", Page(b.Html));
		Assert.DoesNotContain(">列表新闻", b.Html);
	}

	[Fact]
	public void NewArticleSavesPicturesAndWaitsForReviewFromClerk()
	{
		string cid = ClassId("添加类");
		var clerk = User("addclerk", 1);
		clerk.Get("admin_articleadd.aspx");
		Assert.Contains("onclick=\"return check_empty(this.form);", clerk.Html);
		clerk.Post("Submit1", ("ddl_class", cid), ("Lb_Title", "录入员的图片新闻"), ("Lb_Author", "记者"), ("Freetextbox1", "<p>正文</p>"),
			("Is_Commend", "on"), ("src2", new Upload("src2", "wide.gif", Site.Gif(800, 300), "image/gif")));
		Assert.Contains("添加成功", clerk.Alerts());
		// A clerk's news stays pending with n_check 0, and n_ispic is 1 because a picture came
		// with it.
		Assert.Equal($"{cid}|1|0|记者|<p>正文</p>|addclerk|0|1", site.Sql("select n_cid,n_commend,n_index,n_author,n_content,n_publisher,n_check,n_ispic from SelbeNix where n_title='录入员的图片新闻'"));
		string[] pics = site.Sql("select n_spic||'|'||n_bpic from SelbeNix where n_title='录入员的图片新闻'").Split('|');
		Assert.Matches("^upimage/s.+\\.jpg$", pics[0]);
		// Three files share one name: prefix s for the 100-wide small picture, c for the 600-wide
		// copy and none for the 800-wide original. Substring(9) drops "upimage/s".
		Assert.Equal("upimage/c" + pics[0].Substring(9), pics[1]);
		Assert.Equal(100, Width(pics[0]));
		Assert.Equal(600, Width(pics[1]));
		Assert.Equal(800, Width("upimage/" + pics[0].Substring(9)));

		var admin = site.Login();
		admin.Get("admin_articleadd.aspx");
		admin.Post("Submit1", ("ddl_class", cid), ("Lb_Title", "管理员的新闻"), ("Lb_Author", "编辑"), ("Freetextbox1", "正文"), ("Is_Index", "on"),
			("src2", new Upload("src2", "small.GIF", Site.Gif(200, 100), "image/gif")));
		string[] row = site.Sql("select n_index,n_check,n_spic,n_bpic from SelbeNix where n_title='管理员的新闻'").Split('|');
		// The admin's news is passed at once, and Is_Index sets n_index. A 200-wide original is
		// under 600, so n_bpic points at the original rather than a c copy.
		Assert.Equal(new[] { "1", "1" }, row[..2]);
		Assert.Equal("upimage/" + row[2].Substring(9), row[3]);
	}

	/// <summary>
	/// Reads bytes 6 and 7 as the little-endian width in a GIF header, which relies on every
	/// checked file holding GIF data whatever its extension.
	/// </summary>
	int Width(string file) => BitConverter.ToUInt16(File.ReadAllBytes(Path.Combine(site.Root, "src", file)), 6);

	[Fact]
	public void NewArticleRefusesOtherFilesAndNeedsAClass()
	{
		string cid = ClassId("文件类");
		var b = site.Login();
		b.Get("admin_articleadd.aspx");
		b.Post("Submit1", ("ddl_class", cid), ("Lb_Title", "带PNG的新闻"), ("Freetextbox1", "正文"),
			("src2", new Upload("src2", "pic.png", new byte[] { 137, 80, 78, 71 }, "image/png")));
		Assert.Contains("对不起！请您选择jpg或者gif格式的图片！", b.Alerts());
		Assert.Equal("0", site.Sql("select count(*) from SelbeNix where n_title='带PNG的新闻'"));
		b.Get("admin_articleadd.aspx");
		// A class value of def must get the choose-a-class alert and save nothing.
		b.Post("Submit1", ("ddl_class", "def"), ("Lb_Title", "无类别的新闻"), ("Freetextbox1", "正文"));
		Assert.Contains("请选择类别！", b.Alerts());
		Assert.Equal("0", site.Sql("select count(*) from SelbeNix where n_title='无类别的新闻'"));

		// Lb_Class is emptied for this one request and restored in finally, so later tests keep
		// their classes.
		site.Sql("create table keep_class as select * from Lb_Class; delete from Lb_Class");
		try
		{
			b.Get("admin_articleadd.aspx");
		}
		finally
		{
			site.Sql("insert into Lb_Class select * from keep_class; drop table keep_class");
		}
		Assert.Contains("目前没有类别,请先添加一级分类", b.Html);
	}

	[Fact]
	public void EditArticleLoadsAndSavesFieldsAndPicture()
	{
		string cid = ClassId("修改前类"), cid2 = ClassId("修改后类");
		// the row read first has no content: the editor must still show this article's own
		site.Sql("insert into SelbeNix(n_id,n_cid,n_title,n_check) values(-1,1,'无内容的新闻',1);"
			+ $"insert into SelbeNix(n_cid,n_commend,n_index,n_title,n_author,n_content,n_check) values({cid},1,0,'修改的新闻','作者甲','旧正文',0)");
		string id = site.Sql("select n_id from SelbeNix where n_title='修改的新闻'");
		var b = User("editreviewer", 2);
		try
		{
			b.Get($"admin_articledit.aspx?nid={id}&type=2");
		}
		finally
		{
			// Row -1 is removed right after the load, so it cannot upset other tests.
			site.Sql("delete from SelbeNix where n_id=-1");
		}
		Assert.Contains($"<option selected=\"selected\" value=\"{cid}\">修改前类</option>", b.Html);
		Assert.Contains("value=\"修改的新闻\"", b.Html);
		Assert.Contains("value=\"作者甲\"", b.Html);
		Assert.Matches("<textarea[^>]*>\\s*旧正文</textarea>", b.Html);
		Assert.Matches("id=\"Is_Commend\" type=\"checkbox\" name=\"Is_Commend\" checked", b.Html);

		// Is_Commend posted as null unticks it; the expected row keeps 作者甲 even though no
		// Lb_Author is given.
		b.Post("Submit1", ("ddl_class", cid2), ("Lb_Title", "改过的新闻"), ("Freetextbox1", "新正文"), ("Is_Commend", null), ("Is_Index", "on"),
			("src2", new Upload("src2", "new.gif", Site.Gif(700, 200), "image/gif")));
		// type=2 returns to the review page and type=1 to the article list.
		Assert.Contains("location.href=('admin_checknews.aspx')", b.Html);
		string[] row = site.Sql($"select n_cid,n_commend,n_index,n_title,n_author,n_content,n_check,n_ispic,n_bpic from SelbeNix where n_id={id}").Split('|');
		// A reviewer's edit leaves n_check at 0, and the 700-wide picture yields a 600-wide
		// n_bpic.
		Assert.Equal(new[] { cid2, "0", "1", "改过的新闻", "作者甲", "新正文", "0", "1" }, row[..8]);
		Assert.Equal(600, Width(row[8]));

		b.Get($"admin_articledit.aspx?nid={id}&type=1");
		b.Post("Submit1", ("Lb_Title", "再改的新闻"), ("src2", new Upload("src2", "small.gif", Site.Gif(300, 100), "image/gif")));
		Assert.Contains("location.href=('admin_article.aspx')", b.Html);
		row = site.Sql($"select n_title,n_content,n_bpic from SelbeNix where n_id={id}").Split('|');
		Assert.Equal(new[] { "再改的新闻", "新正文" }, row[..2]);
		// A 300-wide picture is under 600, so n_bpic is that file at its own width.
		Assert.Equal(300, Width(row[2]));
		// an unknown article opens an empty form
		Assert.Contains("name=\"Lb_Title\"", b.Get("admin_articledit.aspx?nid=0&type=1"));
	}

	[Fact]
	public void ReviewPassesDeletesSearchesAndPages()
	{
		string cid = ClassId("审核类");
		// Seeds 21 pending news plus one already passed and one with markup.
		site.Sql("with recursive c(i) as (select 1 union all select i+1 from c where i<21) insert into SelbeNix(n_cid,n_title,n_publisher,n_check,n_date)"
			+ $" select {cid},'审核新闻'||i||'号','clerk',0,'2099-02-'||printf('%02d',i)||' 08:00:00' from c;"
			+ $"insert into SelbeNix(n_cid,n_title,n_check) values({cid},'审核已发布',1),({cid},'<b>审核标记</b>',0)");
		var b = User("checkreviewer", 2);
		b.Get("admin_checknews.aspx");
		Assert.DoesNotContain("审核已发布", b.Html);
		string id = site.Sql("select n_id from SelbeNix where n_title='审核新闻21号'");
		Assert.Contains($"<a href=admin_articledit.aspx?nid={id}&type=2>审核新闻21号</a></td><td>审核类</td>", b.Html);
		Assert.Contains("&type=2>&lt;b&gt;审核标记&lt;/b&gt;</a>", b.Html);
		Assert.DoesNotContain(">审核新闻1号<", b.Html);
		b.Post(null, ("__EVENTTARGET", "b3"));
		Assert.StartsWith("第2页", Page(b.Html));
		Assert.Contains(">审核新闻1号<", b.Html);

		b.Post("Submit", ("keyword", "审核新闻2"));
		// 审核新闻2, 20 and 21 match, three titles.
		Assert.Equal(3, Regex.Matches(b.Html, ">审核新闻2\\d*号<").Count);
		b.Click(">审核新闻20号<", "通过");
		Assert.Contains("审核通过", b.Alerts());
		// Passing a news sets its n_check to 1.
		Assert.Equal("1", site.Sql("select n_check from SelbeNix where n_title='审核新闻20号'"));

		b.Get("admin_checknews.aspx");
		b.Click(">审核新闻21号<", "删除");
		Assert.Contains("删除成功", b.Alerts());
		Assert.Equal("0", site.Sql("select count(*) from SelbeNix where n_title='审核新闻21号'"));
	}
}
