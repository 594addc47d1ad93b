/*
 * Tests the visitor pages against the shared site: class listing and paging, article page, click
 * counter, search, registration, guestbook list, posting messages and replies, and the poll pages.
 * The helpers ClassWithNews, Id and NewPoll insert rows through site.Sql and read ids back, so the
 * assertions can build the exact links the pages should contain. Rows stay in the shared database
 * after each test. Titles are therefore unique per test, and the guestbook test puts its
 * far-future dates back in a finally block.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Text;
using Xunit;

[Collection("site")]
public class PublicTests
{
	readonly Site site;
	public PublicTests(Site site) { this.site = site; }

	// A class with the given name and its news: (title, content, checked, date); gives the class id.
	string ClassWithNews(string name, params (string title, string content, int check, string date)[] news)
	{
		string sql = "insert into Lb_Class(C_Name) values('" + name + "');";
		foreach (var n in news)
			sql += "insert into SelbeNix(n_cid,n_title,n_content,n_check,n_date,n_author) values((select max(C_Id) from Lb_Class),'"
				+ n.title + "','" + n.content + "'," + n.check + ",'" + n.date + "','记者甲');";
		site.Sql(sql);
		return site.Sql("select C_Id from Lb_Class where C_Name='" + name + "'");
	}

	/// <summary>
	/// sqlite3 prints one line per matching row, so a title used twice would give two ids joined by
	/// a line break.
	/// </summary>
	string Id(string title) { return site.Sql("select n_id from SelbeNix where n_title='" + title + "'"); }

	[Fact]
	public void ClassListShowsCheckedNewsNewestFirstAndPages()
	{
		// Eleven checked articles dated January 1 to 11, plus one unchecked later one. Newest
		// first, page 1 holds articles 11 down to 2 and page 2 holds article 1, so a page takes 10
		// rows.
		var news = Enumerable.Range(1, 11).Select(i => ("类表新闻" + i, "<p>类表摘要" + i + "</p>", 1, "2024-01-" + i.ToString("00") + " 08:00:00")).ToList();
		news.Add(("类表未审核", "x", 0, "2024-02-01 08:00:00"));
		string cid = ClassWithNews("类表体育", news.ToArray());
		var b = new Browser(site);
		b.Get("class.aspx?classid=" + cid);
		Assert.Contains("id=\"classname\">类表体育<", b.Html);
		Assert.Contains("<a href=show.aspx?nid=" + Id("类表新闻11") + " target=_blank>类表新闻11</a>", b.Html);
		Assert.Contains("类表摘要11", b.Html);
		// The summary text shows without its <p> tag.
		Assert.DoesNotContain("<p>类表摘要11", b.Html);
		Assert.True(b.Html.IndexOf("类表新闻11") < b.Html.IndexOf("类表新闻10"));
		Assert.DoesNotContain("类表未审核", b.Html);
		// The delimiters make this match article 1 exactly and not articles 10 or 11.
		Assert.DoesNotContain(">类表新闻1<", b.Html);
		Assert.Contains("第1页/共2页", b.Html);
		Assert.Contains("<a href=class.aspx?classid=" + cid + ">类表体育</a>", b.Html);
		Assert.Contains("return checkSearchEmpty();", b.Html);
		foreach (string list in new[] { "hot", "commend", "news" })
			Assert.Contains("<div id=\"" + list + "\">", b.Html);

		// b3 moves to the next page.
		b.Post(null, ("__EVENTTARGET", "b3"));
		Assert.Contains("第2页/共2页", b.Html);
		Assert.Contains(">类表新闻1</a>", b.Html);
		Assert.Contains("id=\"classname\">类表体育<", b.Html);
		// Setting the jump list and naming it as event target acts like choosing page 1 in the
		// dropdown.
		b.Post(null, ("__EVENTTARGET", "Lb_jp"), ("Lb_jp", "1"));
		Assert.Contains("第1页/共2页", b.Html);
		Assert.Contains(">类表新闻11</a>", b.Html);
	}

	[Fact]
	public void ArticleShowsContentClassLinkNeighboursAndHeader()
	{
		string cid = ClassWithNews("文章类", ("文章前篇", "前", 1, "2024-03-01"), ("文章本篇", "<p>本篇正文</p>", 1, "2024-03-02"), ("文章后篇", "后", 1, "2024-03-03"));
		// Gives the middle article a big picture and 42 hits, for the picture and counter checks
		// below.
		site.Sql("update SelbeNix set n_ispic=1, n_bpic='upimage/big1.jpg', n_hit=42 where n_title='文章本篇'");
		string nid = Id("文章本篇");
		var b = new Browser(site);
		string html = b.Get("show.aspx?nid=" + nid);
		Assert.Contains("<h2 align=\"center\" id=\"title\">文章本篇</h2>", html);
		Assert.Contains("作者：记者甲　日期：2024-03-02", html);
		// The big picture is placed before the article content.
		Assert.Contains("<img src='upimage/big1.jpg'><p></p><p>本篇正文</p>", html);
		// The count is written by the Click.aspx script, with the stored 42 as the noscript
		// fallback.
		Assert.Contains("<script language=\"javascript\" src=\"Click.aspx?id=" + nid + "\"></script><noscript>42</noscript>", html);
		Assert.Contains("href=\"class.aspx?classid=" + cid + "\">文章类</a>", html);
		Assert.Contains("上一篇：<a href=show.aspx?nid=" + Id("文章前篇") + " style='color:blue'>文章前篇</a>", html);
		Assert.Contains("下一篇：<a href=show.aspx?nid=" + Id("文章后篇") + " style='color:blue'>文章后篇</a>", html);
		// The related list holds another article of the same class.
		Assert.Contains("文章后篇", html.Substring(html.IndexOf("id=\"related\"")).Split("</div>")[0]);
		Assert.Contains("版权所有 新闻网", html);
		Assert.Contains(" style='#FFFFFF'><font bold=true>", html);

		// top21$ddl_css is the article page's skin dropdown. Choosing a skin redirects to
		// index.aspx, and the article page then uses the chosen sheet too.
		b.Post(null, ("__EVENTTARGET", "top21$ddl_css"), ("ddl_css", "css/blue.css"));
		Assert.Equal("index.aspx", b.Url);
		Assert.Contains("href=\"css/blue.css\"", b.Get("show.aspx?nid=" + nid));
	}

	[Fact]
	public void ClickCounterAddsOneAndAnswersCountRead()
	{
		site.Sql("insert into SelbeNix(n_cid,n_title,n_hit,n_check) values(1,'计数新闻',7,1)");
		string id = Id("计数新闻");
		var b = new Browser(site);
		// Each call writes the count as read and stores one more: 7 is answered and 8 stored, then
		// 8 is answered and 9 stored.
		Assert.Equal("document.write('7');", b.Get("Click.aspx?id=" + id).Trim());
		Assert.Equal("document.write('8');", b.Get("Click.aspx?id=" + id).Trim());
		Assert.Equal("9", site.Sql("select n_hit from SelbeNix where n_id=" + id));
	}

	[Fact]
	public void SearchMatchesTitlesOrContent()
	{
		ClassWithNews("搜索类", ("标题含寻宝词甲", "无", 1, "2024-04-01"), ("标题含寻宝词乙", "无", 1, "2024-04-02"), ("只在正文", "正文含寻宝词", 1, "2024-04-03"));
		var b = new Browser(site);
		// Keeps only the ClassDataGrid table, so the side lists, which may show the same titles,
		// cannot satisfy the checks.
		Func<string, string> grid = url => b.Get(url).Split("id=\"ClassDataGrid\"")[1].Split("</table>")[0];
		// type=0 matches titles only and type=1 matches content only, as the two searches show.
		string html = grid("search.aspx?type=0&key=" + Uri.EscapeDataString("寻宝词"));
		Assert.Contains("target=_blank>标题含寻宝词甲</a>", html);
		// Article 乙, dated a day later, comes first.
		Assert.True(html.IndexOf("标题含寻宝词乙") < html.IndexOf("标题含寻宝词甲"));
		Assert.DoesNotContain("只在正文", html);
		Assert.Contains("第1页/共1页", b.Html);
		html = grid("search.aspx?type=1&key=" + Uri.EscapeDataString("寻宝词"));
		Assert.Contains("target=_blank>只在正文</a>", html);
		Assert.DoesNotContain("标题含寻宝词甲", html);
		// A key with no match gives a grid with no article links.
		Assert.DoesNotContain("show.aspx?nid=", grid("search.aspx?type=0&key=" + Uri.EscapeDataString("查无此词")));
	}

	[Fact]
	public void SearchJumpListOpensChosenPage()
	{
		// Eleven title matches make two pages; jumping to page 2 shows the oldest, article 1.
		ClassWithNews("跳页类", Enumerable.Range(1, 11).Select(i => ("跳页词" + i, "无", 1, "2024-05-" + i.ToString("00"))).ToArray());
		var b = new Browser(site);
		b.Get("search.aspx?type=0&key=" + Uri.EscapeDataString("跳页词"));
		Assert.Contains("第1页/共2页", b.Html);
		b.Post(null, ("__EVENTTARGET", "Lb_jp"), ("Lb_jp", "2"));
		Assert.Contains("第2页/共2页", b.Html);
		Assert.Contains(">跳页词1</a>", b.Html);
	}

	[Fact]
	public void RegistrationStoresMemberWhoCanThenLogIn()
	{
		var b = new Browser(site);
		b.Get("reg.aspx");
		b.Post("Submit", ("userName", "reg_jia"), ("passWord", "pw123"), ("ConfirmPassWord", "pw123"), ("RadioButtonList1", "女"), ("Textbox5", "jia@example.org"));
		Assert.Contains("注册成功,请登陆", b.Alerts());
		// The stored password is the MD5 of the UTF-8 bytes as upper-case hex; new members get
		// grade 1.
		string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("pw123")));
		Assert.Equal(md5 + "|1|女|jia@example.org", site.Sql("select A_Password,A_Grade,A_Sex,A_Email from Lb_Admin where A_Name='reg_jia'"));

		b.Get("reg.aspx");
		// A taken name is refused even with different details, and the member count stays at 1.
		b.Post("Submit", ("userName", "reg_jia"), ("passWord", "other"), ("ConfirmPassWord", "other"), ("Textbox5", "x@example.org"));
		Assert.Contains("已存在此用户名,请用其它", b.Alerts());
		Assert.Equal("1", site.Sql("select count(*) from Lb_Admin where A_Name='reg_jia'"));

		b.Get("index.aspx");
		b.Post("Submit1", ("username", "reg_jia"), ("password", "pw123"));
		Assert.Contains("<span id=\"LbUserName\">reg_jia</span>", b.Html);
	}

	[Fact]
	public void RegistrationValidatorsRefuseEmptyNameAndUnequalPasswords()
	{
		var b = new Browser(site);
		b.Get("reg.aspx");
		b.Post("Submit", ("userName", ""), ("passWord", "pw1"), ("ConfirmPassWord", "pw1"), ("Textbox5", "y@example.org"));
		// The empty name is stopped by a validator message in the page, with no alert.
		Assert.Contains("请输入用户名</span>", b.Html);
		b.Post("Submit", ("userName", "注册乙"), ("passWord", "pw1"), ("ConfirmPassWord", "pw2"), ("Textbox5", "y@example.org"));
		Assert.Contains("两次输入的密码不一致</span>", b.Html);
		Assert.Empty(b.Alerts());
		// Neither the name nor the email from these attempts was stored.
		Assert.Equal("0", site.Sql("select count(*) from Lb_Admin where A_Name='注册乙' or A_Email='y@example.org'"));
	}

	[Fact]
	public void GuestbookListsNewestFirstWithReplyCountsAndPages()
	{
		string sql = "";
		for (int i = 1; i <= 11; i++)
			sql += "insert into lb_guestbook(name,title,content,addtime) values('留客" + i + "','留言簿" + i + "','内容','2990-01-01 00:" + i.ToString("00") + ":00');";
		// Message 11 gets two replies, one with no name and one by admin; the list's count column
		// shows 2 for it.
		site.Sql(sql + "insert into lb_reply(body,huifu) select id,'回' from lb_guestbook where title='留言簿11';"
			+ "insert into lb_reply(body,name,huifu) select id,'admin','管' from lb_guestbook where title='留言簿11';");
		string id = site.Sql("select id from lb_guestbook where title='留言簿11'");
		// Markup is put in message 10's title after the id lookup, to check it comes out encoded
		// in the list.
		site.Sql("update lb_guestbook set title='留言簿<b>10</b>' where title='留言簿10'");
		var b = new Browser(site);
		try
		{
			b.Get("guest.aspx");
			Assert.Contains("<a href=display.aspx?id=" + id + " target=_blank>留言簿11</a></td><td>留客11</td><td>2</td>", b.Html);
			Assert.True(b.Html.IndexOf("留言簿11") < b.Html.IndexOf(">留言簿&lt;b&gt;10&lt;/b&gt;</a>"));
			// Message 1 is the 11th newest, so it sits on page 2 with 0 replies.
			Assert.DoesNotContain(">留言簿1<", b.Html);
			Assert.Matches("第1页/共\\d+页", b.Html);
			b.Post(null, ("__EVENTTARGET", "b3"));
			Assert.Contains("第2页", b.Html);
			Assert.Contains(">留言簿1</a></td><td>留客1</td><td>0</td>", b.Html);
		}
		finally
		{
			// the home page lists the newest messages: let these far-dated ones go back
			site.Sql("update lb_guestbook set addtime='2000-01-01' where title like '留言簿%'");
		}
	}

	[Fact]
	public void NewMessageIsStoredWithPostersAddress()
	{
		var b = new Browser(site);
		b.Get("add_message.aspx");
		Assert.Contains("onclick=\"return check_empty(this.form);\"", b.Html);
		// The HTML content, apostrophe included, is stored unchanged, and lastip is the loopback
		// address the test connects from.
		b.Post("Submit1", ("TextBox2", "留言人丙"), ("RadioButtonList1", "女"), ("Textbox3", "bing@example.org"), ("textbox1", "丙的留言"), ("freetextbox2", "<p>丙's <b>内容</b></p>"));
		Assert.Contains("添加成功！", b.Alerts());
		Assert.Contains("location.href=('guest.aspx')", b.Html);
		Assert.Equal("留言人丙|女|bing@example.org|<p>丙's <b>内容</b></p>|127.0.0.1",
			site.Sql("select name,sex,email,content,lastip from lb_guestbook where title='丙的留言'"));
	}

	[Fact]
	public void MessagePageShowsRepliesAndTakesVisitorReplyUpTo500()
	{
		// last_insert_rowid ties the admin reply to the message inserted in the same sqlite3 call;
		// the poster's name holds markup.
		site.Sql("insert into lb_guestbook(name,email,title,content) values('<i>丁</i>','ding@example.org','丁的留言','<p>丁的内容</p>');"
			+ "insert into lb_reply(body,name,huifu) values(last_insert_rowid(),'admin','管理员答丁');");
		string id = site.Sql("select id from lb_guestbook where title='丁的留言'");
		var b = new Browser(site);
		b.Get("display.aspx?id=" + id);
		Assert.Contains("<b>标题：丁的留言</b>", b.Html);
		Assert.Contains("<p>丁的内容</p>", b.Html);
		Assert.Contains("姓名：&lt;i&gt;丁&lt;/i&gt;", b.Html);
		Assert.Contains("管理员回复: <br>管理员答丁", b.Html);
		b.Post("Submit1", ("Textbox3", "网友说 <b>a&b</b>"));
		Assert.Contains("添加成功！", b.Alerts());
		// A visitor reply is listed numbered, with its markup and ampersand encoded.
		Assert.Contains("1．网友说 &lt;b&gt;a&amp;b&lt;/b&gt;(", b.Get("display.aspx?id=" + id));
		// 501 characters are refused, so only the one earlier visitor reply (name null) is stored.
		b.Post("Submit1", ("Textbox3", new string('长', 501)));
		Assert.Contains("字数超过500字)！", b.Alerts());
		Assert.Equal("1", site.Sql("select count(*) from lb_reply where body=" + id + " and name is null"));
		// id=0 finds no message and shows no title.
		Assert.DoesNotContain("标题：", b.Get("display.aspx?id=0"));
	}

	string NewPoll(string title, params (string option, int count)[] options)
	{
		// Unflags every poll, then adds this one as the home poll. Each option gets its starting
		// count and joins the new poll via max(v_id); that id is returned.
		string sql = "update Lb_Vote set v_index=0; insert into Lb_Vote(v_title,v_index) values('" + title + "',1);";
		foreach (var o in options)
			sql += "insert into Lb_VoteOption(o_option,o_vid,o_count) select '" + o.option + "',max(v_id)," + o.count + " from Lb_Vote;";
		site.Sql(sql);
		return site.Sql("select max(v_id) from Lb_Vote");
	}

	[Fact]
	public void PollPageVotesOnceAndOpensResults()
	{
		site.Sql("update Lb_Vote set v_index=0");
		// With no home poll, vote.aspx starts with the no-record text.
		Assert.StartsWith("暂时没有记录", new Browser(site).Get("vote.aspx"));
		string vid = NewPoll("投票页调查", ("页选项甲", 0), ("页选项乙", 0));
		var b = new Browser(site);
		b.Get("vote.aspx");
		Assert.Contains("id=\"votetitle\">投票页调查<", b.Html);
		Assert.Contains("value=\"页选项乙\"", b.Html);
		b.Post("Button1", ("radio1", "页选项乙"));
		Assert.Contains("投票成功", b.Alerts());
		b.Get("vote.aspx");
		b.Post("Button1", ("radio1", "页选项乙"));
		Assert.Contains("你已经投了票", b.Alerts());
		// The counts come one per line in o_id order: the first option stays at 0 and the chosen
		// one holds 1.
		Assert.Equal("0|1", string.Join("|", site.Sql("select o_count from Lb_VoteOption where o_vid=" + vid + " order by o_id").Split('\n')));
		b.Get("vote.aspx");
		b.Post("Button2");
		// Button2 answers with a script that opens voteview.aspx.
		Assert.Contains("window.open('voteview.aspx'", b.Html);
	}

	[Fact]
	public void PollResultsShowVotesSharesAndTotal()
	{
		NewPoll("结果调查", ("果甲", 1), ("果乙", 3), ("果丙", 0));
		var b = new Browser(site);
		b.Get("vote.aspx");
		string html = b.Get("voteview.aspx");
		Assert.Contains(">结果调查</td>", html);
		// Shares come from counts over a total of 4: 1/4 shows 25.00 and 3/4 shows 75.00. The
		// pattern allows a point or comma and an optional space before %. An option with 0 votes
		// shows a no-votes note instead of a share.
		Assert.Matches("果甲</td>.*占:25[.,]00 ?%　得\\[1\\]票", html);
		Assert.Matches("果乙</td>.*占:75[.,]00 ?%　得\\[3\\]票", html);
		Assert.Matches("果丙</td>.*占:还没有人投票　得\\[0\\]票", html);
		Assert.Contains("总投票人数：4", html);
		// Every bar piece the page uses must be served as a GIF.
		foreach (Match bar in Regex.Matches(html, "src='(pic/voteBar_[lmr].gif)'"))
			Assert.StartsWith("GIF8", b.Get(bar.Groups[1].Value));
		// Nine bar images appear in all for the three options.
		Assert.Equal(9, Regex.Matches(html, "src='pic/voteBar_").Count);
	}

	[Fact]
	public void Vote1PageLinksWorkInANewVisit()
	{
		NewPoll("一号页调查", ("一号甲", 0));
		// Each link on vote1.aspx, opened in a fresh browser with no cookies, still leads to a
		// page showing the poll.
		foreach (Match link in Regex.Matches(new Browser(site).Get("vote1.aspx"), "<a href=\"([^\"]+)\""))
			Assert.Contains("一号页调查", new Browser(site).Get(link.Groups[1].Value));
	}
}
