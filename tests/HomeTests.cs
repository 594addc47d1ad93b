/*
 * Tests the public home page against the shared site: class blocks and side lists, the search box,
 * the skin chooser, the member login box and the poll box. Each test uses a fresh anonymous
 * Browser, so no cookies carry over from other tests. Rows are inserted through site.Sql. Checks
 * run on the served HTML and on the cookies the site sets.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class HomeTests
{
	readonly Site site;
	public HomeTests(Site site) { this.site = site; }

	[Fact]
	public void HomePageShowsCheckedNewsByClassWithSideLists()
	{
		// Fixture rows: one checked picture article with a 30-character title, flagged for hits,
		// recommendation and home; one unchecked article in a second class; a link; and a
		// guestbook message with markup in its title.
		site.Sql("insert into Lb_Class(C_Name) values('首页体育'); insert into Lb_Class(C_Name) values('首页财经');"
			+ "insert into SelbeNix(n_cid,n_hit,n_commend,n_index,n_title,n_content,n_check,n_ispic,n_spic) select C_Id,150,1,1,'一二三四五六七八九十一二三四五六七八九十超长标题尾巴','正文',1,1,'upimage/s1.jpg' from Lb_Class where C_Name='首页体育';"
			+ "insert into SelbeNix(n_cid,n_index,n_title,n_check) select C_Id,1,'待审核的首页新闻',0 from Lb_Class where C_Name='首页财经';"
			+ "insert into Lb_Links(l_pic,l_title,l_url) values('images/link88.gif','合作网站','http://example.org/');"
			+ "insert into lb_guestbook(name,title,content) values('访客','<b>首页留言标题</b>','内容');");
		var b = new Browser(site);
		string html = b.Get("index.aspx");
		string id = site.Sql("select C_Id from Lb_Class where C_Name='首页体育'");
		Assert.Contains("<a href=class.aspx?classid=" + id + ">首页体育</a>", html);
		Assert.Contains("<span class='tt'>首页财经</span>", html);
		// Only the first 20 of the 30 title characters appear before the closing tag.
		Assert.Contains("一二三四五六七八九十一二三四五六七八九十</a>", html);   // the class block cuts titles to 20
		Assert.Contains("src='upimage/s1.jpg'", html);                      // picture news
		Assert.DoesNotContain("待审核的首页新闻", html);
		// The guestbook title's markup comes out HTML-encoded.
		Assert.Contains(">&lt;b&gt;首页留言标题&lt;/b&gt;</a>", html);
		Assert.Contains("src='images/link88.gif' alt='合作网站'", html);
		Assert.Contains("欢迎光临本站！", html);
		Assert.Contains("版权所有 新闻网", html);
		Assert.Contains("href=\"css/default.css\"", html);
		Assert.Contains("src=\"images/logo.svg\"", html);
		Assert.Contains("src='pic/index_left1.gif'", html);
		// Fetching the image proves the file is really served: its body starts with the GIF
		// signature.
		Assert.StartsWith("GIF8", b.Get("pic/index_left1.gif"));
		// The hot, recommended and latest lists each hold the title's last characters, so these
		// lists are not cut to 20. Each check looks only from the list's div to the first closing
		// div.
		foreach (string list in new[] { "hot", "commend", "news" })
			Assert.Contains("超长标题尾巴", html.Substring(html.IndexOf("id=\"" + list + "\"")).Split("</div>")[0]);
	}

	[Fact]
	public void SearchBoxSendsTypeAndKeyToSearchPage()
	{
		var b = new Browser(site);
		b.Get("index.aspx");
		Assert.Contains("onclick=\"return checkSearchEmpty();\"", b.Html, StringComparison.OrdinalIgnoreCase);
		// The search button's client check is skipped by Post; the server redirects to search.aspx
		// with type taken from the class dropdown.
		b.Post("Submit", ("keyWord", "关键字"), ("ddl_className", "1"));
		// The redirected URL is percent-encoded, so it is decoded before comparing.
		Assert.StartsWith("search.aspx?type=1&key=", Uri.UnescapeDataString(b.Url));
		Assert.EndsWith("关键字", Uri.UnescapeDataString(b.Url));
	}

	[Fact]
	public void SkinChoiceSetsCookieAndStylesheet()
	{
		var b = new Browser(site);
		b.Get("index.aspx");
		// Acts as the skin dropdown's auto postback, whose target is named top1$ddl_css.
		b.Post(null, ("__EVENTTARGET", "top1$ddl_css"), ("ddl_css", "css/green.css"));
		Assert.Contains("href=\"css/green.css\"", b.Html);
		// The css2 cookie keeps the chosen sheet, with its slash sent as %2f, so that is replaced
		// before matching.
		Assert.Contains("css2=css/green.css", b.Cookies.GetCookieHeader(new Uri("http://127.0.0.1:" + site.Port + "/")).Replace("%2f", "/"));
		// the header's link row shows on its own background in every skin
		foreach (string skin in new[] { "default", "blue", "green" })
		{
			string sheet = b.Get("css/" + skin + ".css");
			// Takes the .tm rule's background colour. The next assertion requires the .tm a colour
			// not to start with it. If no background is found, the lookahead is empty and never
			// matches, so the check fails.
			string back = Regex.Match(sheet, "\\.tm\\b[^{]*\\{[^}]*background: (#\\w+)").Groups[1].Value;
			Assert.Matches("\\.tm a\\b[^{]*\\{ color: (?!" + back + ")#", sheet);
		}
	}

	[Fact]
	public void MemberLoginRememberWrongPasswordAndLogout()
	{
		var b = new Browser(site);
		b.Get("index.aspx");
		b.Post("Submit1", ("username", "admin"), ("password", "wrong"));
		Assert.Contains("用户名或者密码错误", b.Alerts());

		b.Get("index.aspx");
		// LoginTime 2 keeps the cookie for over a year, and the login redirects back to
		// index.aspx.
		b.Post("Submit1", ("username", "admin"), ("password", "admin"), ("LoginTime", "2"));
		Assert.Equal("index.aspx", b.Url);
		Assert.Contains("<span id=\"LbUserName\">admin</span>", b.Html);
		var cookie = b.Cookies.GetAllCookies().Single(c => c.Name == "UserInfo");
		Assert.Contains("grade=3", cookie.Value);
		Assert.True(cookie.Expires > DateTime.Now.AddYears(1));

		// Submit2 logs out: the UserInfo cookie is gone or expired, and the password box is back.
		b.Post("Submit2");
		Assert.DoesNotContain(b.Cookies.GetAllCookies(), c => c.Name == "UserInfo" && !c.Expired);
		Assert.Contains("type=\"password\"", b.Html);

		b.Post("Submit1", ("username", "admin"), ("password", "admin"), ("LoginTime", "1"));
		// LoginTime 1 gives a session cookie, which the cookie container shows as Expires equal to
		// DateTime.MinValue.
		Assert.True(b.Cookies.GetAllCookies().Single(c => c.Name == "UserInfo").Expires == DateTime.MinValue);

		// a cookie made by hand logs no one in
		var forged = new Browser(site);
		// A UserInfo cookie set only on the client, holding a name and grade, is not enough for
		// the site to show a user name.
		forged.Cookies.Add(new System.Net.Cookie("UserInfo", "username=admin&grade=3", "/", "127.0.0.1"));
		Assert.DoesNotContain("LbUserName", forged.Get("index.aspx"));
	}

	[Fact]
	public void PollBoxVotesOnceAndSaysWhenThereIsNoPoll()
	{
		// With no poll flagged for the home page, the box shows the no-record text.
		site.Sql("update Lb_Vote set v_index=0");
		Assert.Contains("暂时没有记录", new Browser(site).Get("index.aspx"));

		// max(v_id) ties both options to the poll just inserted.
		site.Sql("insert into Lb_Vote(v_title,v_index) values('首页调查',1);"
			+ "insert into Lb_VoteOption(o_option,o_vid) select '选项甲',max(v_id) from Lb_Vote; insert into Lb_VoteOption(o_option,o_vid) select '选项乙',max(v_id) from Lb_Vote;");
		var b = new Browser(site);
		b.Get("index.aspx");
		Assert.Contains("首页调查", b.Html);
		Assert.Contains("选项乙", b.Html);
		b.Post("AddVote1", ("radio1", "选项乙"));
		Assert.Contains("投票成功", b.Alerts());
		Assert.Equal("1", site.Sql("select o_count from Lb_VoteOption where o_option='选项乙' and o_vid=(select max(v_id) from Lb_Vote)"));
		// The Voted cookie is what refuses the second vote from this browser; the stored count
		// stays at 1.
		Assert.Contains(b.Cookies.GetAllCookies(), c => c.Name == "Voted");
		b.Get("index.aspx");
		b.Post("AddVote1", ("radio1", "选项乙"));
		Assert.Contains("你已经投了票", b.Alerts());
		Assert.Equal("1", site.Sql("select o_count from Lb_VoteOption where o_option='选项乙' and o_vid=(select max(v_id) from Lb_Vote)"));
	}
}
