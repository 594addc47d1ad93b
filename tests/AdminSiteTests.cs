/*
 * Drives the site-wide admin pages through a logged-in Browser on the shared Site, checking
 * alerts, rendered HTML and the rows left in the database. Tests that change shared settings
 * restore them in finally, so the rest of the collection sees the seeded values.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Admin pages: classes, guestbook, links, setup, skins (users and polls in AdminUserVoteTests).
[Collection("site")]
public class AdminSiteTests
{
	readonly Site site;
	public AdminSiteTests(Site site) { this.site = site; }

	[Fact]
	public void ClassesShowNewsCountsRenameAndDeleteWithTheirNews()
	{
		site.Sql("insert into Lb_Class(C_Name) values('管理类甲');"
			+ "insert into SelbeNix(n_cid,n_title) select C_Id,'甲一' from Lb_Class where C_Name='管理类甲';"
			+ "insert into SelbeNix(n_cid,n_title) select C_Id,'甲二' from Lb_Class where C_Name='管理类甲';");
		string id = site.Sql("select C_Id from Lb_Class where C_Name='管理类甲'");
		var b = site.Login();
		b.Get("admin_class.aspx");
		// The class row must show its two news.
		Assert.Contains("<td>管理类甲</td><td>2</td>", b.Html);
		Assert.Contains("return confirm(&#39;真的要删除吗？此分类下的新闻将全都删除！&#39;)", b.Html);

		b.Click("管理类甲", "编辑");
		// Posting ctl00 empty must be refused with an alert and leave the name unchanged.
		b.Click("value=\"管理类甲\"", "更新", ("ctl00", ""));
		Assert.Contains("不能输入空内容", b.Alerts());
		b.Get("admin_class.aspx");
		b.Click("管理类甲", "编辑");
		b.Click("value=\"管理类甲\"", "更新", ("ctl00", "管理类乙"));
		Assert.Contains("修改成功", b.Alerts());
		Assert.Equal("管理类乙", site.Sql("select C_Name from Lb_Class where C_Id=" + id));

		b.Get("admin_class.aspx");
		b.Click("管理类乙", "删除");
		Assert.Contains("删除成功", b.Alerts());
		// Deleting a class also deletes its news; the two counts come back joined as 0|0.
		Assert.Equal("0|0", site.Sql("select (select count(*) from Lb_Class where C_Id=" + id + "),(select count(*) from SelbeNix where n_cid=" + id + ")"));
	}

	[Fact]
	public void NewClassIsAddedOnceNotEmptyAndHomeShowsItWithoutNews()
	{
		var b = site.Login();
		b.Get("admin_classadd.aspx");
		b.Post("Submit", ("SelbeNix_ClassName", "新增类"));
		Assert.Contains("添加分类成功", b.Alerts());
		b.Get("admin_classadd.aspx");
		b.Post("Submit", ("SelbeNix_ClassName", "新增类"));
		// A second class with the same name is refused, and an empty name shows the red required1
		// validator; the count stays 1.
		Assert.Contains("已存在此分类,请填写其它", b.Alerts());
		b.Get("admin_classadd.aspx");
		b.Post("Submit", ("SelbeNix_ClassName", ""));
		Assert.Contains("<span id=\"required1\" style=\"color:Red;\">", b.Html);
		Assert.Equal("1", site.Sql("select count(*) from Lb_Class where C_Name='新增类'"));

		// classes with no home-page news: the page relates two tables, one of them empty
		site.Sql("update SelbeNix set n_index=n_index+100 where n_index=1");
		try { Assert.Contains("<span class='tt'>新增类</span>", new Browser(site).Get("index.aspx")); }
		finally { site.Sql("update SelbeNix set n_index=n_index-100 where n_index>=100"); }
	}

	[Fact]
	public void GuestbookNewestFirstWithLinksDeletesRepliesAndPages()
	{
		for (int i = 10; i < 26; i++)
			site.Sql("insert into lb_guestbook(name,title,content,addtime) values('客','管留言" + i + (i == 24 ? "<i>标记</i>" : "") + "','内容','2999-01-01 00:00:" + i + "')");
		string id = site.Sql("select id from lb_guestbook where title='管留言25'");
		// Two replies to message 25, the second by admin.
		site.Sql("insert into lb_reply(body,huifu) values(" + id + ",'回一'); insert into lb_reply(body,name,huifu) values(" + id + ",'admin','回二')");
		var b = site.Login();
		b.Get("admin_guest.aspx");
		Assert.True(b.Html.IndexOf(">管留言25<") < b.Html.IndexOf(">管留言24&lt;i&gt;标记&lt;/i&gt;<"));
		Assert.Contains("<a href=display.aspx?id=" + id + " target=_blank>管留言25</a>", b.Html);
		Assert.Contains("<a href=admin_reply.aspx?id=" + id + " target=_blank>回复</a>", b.Html);
		Assert.DoesNotContain(">管留言10<", b.Html);

		b.Post(null, ("__EVENTTARGET", "b3"));
		Assert.Contains(">管留言10<", b.Html);
		Assert.Contains("第2页", b.Html);
		b.Post(null, ("__EVENTTARGET", "Lb_jp"), ("Lb_jp", "1"));
		Assert.Contains(">管留言25<", b.Html);

		b.Click("管留言25", "删除");
		Assert.Contains("删除成功", b.Alerts());
		// Deleting a message also deletes its replies.
		Assert.Equal("0|0", site.Sql("select (select count(*) from lb_guestbook where id=" + id + "),(select count(*) from lb_reply where body=" + id + ")"));
	}

	[Fact]
	public void AdminReplyIsAddedThenLoadedAndUpdated()
	{
		site.Sql("insert into lb_guestbook(name,email,title,content) values('网友丙','c@example.org','求回复','留言正文'); insert into lb_reply(body,huifu) select max(id),'网友<b>跟帖</b>' from lb_guestbook");
		string id = site.Sql("select max(id) from lb_guestbook");
		var b = site.Login();
		b.Get("admin_reply.aspx?id=" + id);
		Assert.Contains("标题：求回复", b.Html);
		Assert.Contains("1．网友&lt;b&gt;跟帖&lt;/b&gt;(", b.Html);
		b.Post("Submit1", ("Textbox3", "第一行\r\n第二行"));
		Assert.Contains("添加成功！", b.Alerts());
		// A line break in the reply is saved as <br>; reloading shows it back as a line break in
		// the textarea.
		Assert.Equal("第一行<br>第二行", site.Sql("select huifu from lb_reply where name='admin' and body=" + id));

		b.Get("admin_reply.aspx?id=" + id);
		Assert.Contains("管理员回复: <br>第一行<br>第二行", b.Html);
		Assert.Contains("第一行\r\n第二行</textarea>", b.Html);
		b.Post("Submit1", ("Textbox3", "改后的回复"));
		Assert.Contains("修改成功！", b.Alerts());
		// group_concat over the admin's replies gives one value, so the update must change the row
		// rather than add a second.
		Assert.Equal("改后的回复", site.Sql("select group_concat(huifu) from lb_reply where name='admin' and body=" + id));
	}

	[Fact]
	public void LinksAreAddedEditedDeletedAndShownOnHome()
	{
		var b = site.Login();
		b.Get("admin_link.aspx");
		b.Post("addSumit", ("LinkTitle", "链接甲"), ("LinkPic", "images/la.gif"), ("LinkName", "http://a.example.org/"));
		Assert.Contains("添加成功", b.Alerts());
		b.Get("admin_link.aspx");
		// An empty picture and an empty url each show their red validator.
		b.Post("addSumit", ("LinkTitle", "链接乙"), ("LinkPic", ""), ("LinkName", ""));
		Assert.Contains("<span id=\"required2\" style=\"color:Red;\">", b.Html);
		Assert.Contains("<span id=\"required3\" style=\"color:Red;\">", b.Html);

		b.Get("admin_link.aspx");
		b.Click("链接甲", "编辑");
		// An empty second field, ctl01, must be refused.
		b.Click("value=\"链接甲\"", "更新", ("ctl01", ""));
		Assert.Contains("不能输入空内容", b.Alerts());
		b.Get("admin_link.aspx");
		b.Click("链接甲", "编辑");
		b.Click("value=\"链接甲\"", "更新", ("ctl00", "链接丙"), ("ctl01", "images/lc.gif"));
		Assert.Contains("修改成功", b.Alerts());
		// The one row matching 链接% has the new picture and title but keeps its url.
		Assert.Equal("images/lc.gif|链接丙|http://a.example.org/", site.Sql("select l_pic,l_title,l_url from Lb_Links where l_title like '链接%'"));
		// The home page shows the link as an 88x31 image.
		Assert.Contains("<a href='http://a.example.org/' target='_blank'><img width='88' border='0' height='31' src='images/lc.gif' alt='链接丙'>", new Browser(site).Get("index.aspx"));

		b.Get("admin_link.aspx");
		b.Click("链接丙", "删除");
		Assert.Contains("删除成功", b.Alerts());
		Assert.Equal("0", site.Sql("select count(*) from Lb_Links where l_title like '链接%'"));
	}

	[Fact]
	public void SetupLoadsValidatesAndSavesWhatHomeShows()
	{
		// Snapshot compared after the invalid post, to prove nothing was saved.
		string seed = site.Sql("select S_Title,S_Url,S_Logo,S_Banner,S_Copyright,S_Board from Lb_Setup");
		var b = site.Login();
		try
		{
			b.Get("admin_setup.aspx");
			Assert.Contains("value=\"images/logo.svg\"", b.Html);
			b.Post("Submit", ("LbNew_Title", ""), ("LbNew_Url", "www.example.org"), ("LbNew_Logo", "images/logo.txt"));
			foreach (string v in new[] { "required1", "regular2", "regular3" })
				Assert.Contains("<span id=\"" + v + "\" style=\"color:Red;\">", b.Html);
			Assert.Equal(seed, site.Sql("select S_Title,S_Url,S_Logo,S_Banner,S_Copyright,S_Board from Lb_Setup"));

			b.Post("Submit", ("LbNew_Title", "设置网"), ("LbNew_Url", "http://www.example.org/"), ("LbNew_Logo", "images/l2.png"),
				("LbNew_Banner", "images/b2.gif"), ("LbNew_Copyright", "版权甲\r\n版权乙"), ("LbNew_Board", "公告一\r\n公告二"));
			Assert.Contains("修改成功", b.Alerts());
			string home = new Browser(site).Get("index.aspx");
			Assert.Contains("<div id=\"board\">公告一<br>公告二</div>", home);
			Assert.Contains("src=\"images/l2.png\"", home);
			Assert.Contains("src=\"images/b2.gif\"", home);
			Assert.Contains("版权甲<br>版权乙", home);
			b.Get("admin_setup.aspx");
			Assert.Contains("公告一\r\n公告二</textarea>", b.Html);
			Assert.Equal("设置网|http://www.example.org/", site.Sql("select S_Title,S_Url from Lb_Setup"));
		}
		finally
		{
			site.Sql("update Lb_Setup set S_Title='新闻网',S_Url='http://localhost/',S_Logo='images/logo.svg',S_Banner='images/banner.svg',S_Copyright='版权所有 新闻网',S_Board='欢迎光临本站！'");
		}
	}

	[Fact]
	public void ChosenSkinBecomesTheDefaultStylesheet()
	{
		var b = site.Login();
		try
		{
			b.Get("admin_skins.aspx");
			Assert.Contains("value=\"css/default.css\" checked=\"checked\"", b.Html);
			Assert.Contains("<label for=\"ChangeCss_0\">蓝色风格</label>", b.Html);
			// Posting ChangeCss_0 as __EVENTTARGET with the blue value fires the list's change.
			b.Post(null, ("__EVENTTARGET", "ChangeCss_0"), ("ChangeCss", "css/blue.css"));
			Assert.Contains("修改风格成功", b.Alerts());
			Assert.Equal("css/blue.css", site.Sql("select S_Css from Lb_Skins where S_Isdef=1"));
			Assert.Contains("href=\"css/blue.css\"", new Browser(site).Get("index.aspx"));
		}
		finally
		{
			// SQLite stores the comparison as 1 or 0, so only the default.css row becomes the
			// default again.
			site.Sql("update Lb_Skins set S_Isdef=(S_Css='css/default.css')");
		}
	}
}
