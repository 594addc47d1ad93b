/*
 * Tests the admin pages for users (list, paging, search, edit, delete, add) and for polls (add,
 * list, edit, delete), using a browser logged in through Site.Login. Fixture rows go in with
 * site.Sql. Results are checked in the rendered HTML and again by querying the database. Logging
 * in afterwards as the changed or added user shows the grade the site puts in the UserInfo cookie.
 */
using System;
using System.Linq;
using Xunit;

// Admin pages: users and polls.
[Collection("site")]
public class AdminUserVoteTests
{
	readonly Site site;
	public AdminUserVoteTests(Site site) { this.site = site; }

	[Fact]
	public void UsersListSearchEditDeleteAndPage()
	{
		// Sixteen extra users, with grades cycling 1, 2, 3, make sure the list runs to at least
		// two pages.
		for (int i = 0; i < 16; i++)
			site.Sql("insert into Lb_Admin(A_Name,A_Password,A_Grade) values('翻页用户" + i + "','x'," + (i % 3 + 1) + ")");
		site.Sql("insert into Lb_Admin(A_Name,A_Password,A_Grade) values('待改用户','x',1)");
		var b = site.Login();
		b.Get("admin_user.aspx");
		Assert.Contains("<td>admin</td><td>******</td><td>管理员</td>", b.Html);
		Assert.Contains("return confirm(&#39;确定删除选定记录吗?&#39;)", b.Html);
		// Reads the page total N from the "…/共N页" pager text: the part between "/共" and the next
		// "页".
		int pages = int.Parse(b.Html.Split("/共")[1].Split("页")[0]);
		Assert.True(pages >= 2);
		// Posting b4 as the event target lands on page N of N, the last page.
		b.Post(null, ("__EVENTTARGET", "b4"));
		Assert.Contains("第" + pages + "页/共" + pages + "页", b.Html);

		b.Post("Submit", ("keyword", "待改"));
		Assert.Contains("<td>待改用户</td><td>******</td><td>输入员</td>", b.Html);
		Assert.DoesNotContain(">admin<", b.Html);
		// The row is found by its id cell from here on, because the name in it changes during the
		// test.
		string row = "<td>" + site.Sql("select A_Id from Lb_Admin where A_Name='待改用户'") + "</td>";
		b.Click("待改用户", "编辑");
		Assert.Contains("<option selected=\"selected\" value=\"1\">输入员</option>", b.Html);
		// ctl00 is the edit row's name box. With no password sent, the update is refused.
		b.Click(row, "更新", ("ctl00", "renamed9"));
		Assert.Contains("密码不能为空", b.Alerts());
		b.Click(row, "更新", ("ctl00", ""), ("Lb_PassWord", "pw9"));
		Assert.Contains("用户名不能为空", b.Alerts());
		// All three fields are filled, including grade 2, so this update goes through.
		b.Click(row, "更新", ("ctl00", "renamed9"), ("Lb_PassWord", "pw9"), ("SelbeNix_Grade", "2"));
		Assert.Contains("修改成功", b.Alerts());
		// Logging in with the new name and password proves both were stored; the cookie carries
		// the new grade.
		Assert.Contains("grade=2", site.Login("renamed9", "pw9").Cookies.GetAllCookies().Single(c => c.Name == "UserInfo").Value);

		// Searching again puts the renamed row on the page so its delete link can be clicked.
		b.Post("Submit", ("keyword", "renamed9"));
		b.Click(row, "删除");
		Assert.Contains("删除成功", b.Alerts());
		Assert.Equal("0", site.Sql("select count(*) from Lb_Admin where A_Name='renamed9'"));
	}

	[Fact]
	public void NewUserWithGradeCanLogInAndTakenNameIsRefused()
	{
		var b = site.Login();
		b.Get("admin_useradd.aspx");
		// Unequal passwords trip the compare validator, shown as a red span, and no user is added.
		b.Post("Submit", ("userName", "reviewer2"), ("passWord", "pw1"), ("ConfirmPassWord", "pw2"), ("ManagerGrade", "2"));
		Assert.Contains("<span id=\"comparePassWord\" style=\"color:Red;\">", b.Html);
		b.Post("Submit", ("userName", "reviewer2"), ("passWord", "pw1"), ("ConfirmPassWord", "pw1"), ("ManagerGrade", "2"));
		Assert.Contains("添加成功", b.Alerts());
		// The form is loaded again because the last answer was the alert page.
		b.Get("admin_useradd.aspx");
		b.Post("Submit", ("userName", "reviewer2"), ("passWord", "pw3"), ("ConfirmPassWord", "pw3"), ("ManagerGrade", "3"));
		Assert.Contains("已存在此用户名,请用其它", b.Alerts());
		Assert.Equal("1", site.Sql("select count(*) from Lb_Admin where A_Name='reviewer2'"));

		var user = site.Login("reviewer2", "pw1");
		Assert.Contains("grade=2", user.Cookies.GetAllCookies().Single(c => c.Name == "UserInfo").Value);
		user.Get("admin_useradd.aspx");
		// A grade-2 user asking for the add-user page is sent to admin_login.aspx.
		Assert.EndsWith("admin_login.aspx", user.Url);
	}

	[Fact]
	public void NewPollWithOptionsShowsOnHomePage()
	{
		// Clears the home flag on every poll, so the new poll is the only one the home page can
		// show.
		site.Sql("update Lb_Vote set v_index=0");
		var b = site.Login();
		b.Get("admin_voteadd.aspx");
		// The options text holds an empty line and a trailing line break, yet only two options are
		// stored, so empty lines are dropped.
		b.Post("Submit", ("SelbeNix_Title", "新增调查"), ("LbNew_Vote", "选项一\r\n\r\n选项二\r\n"), ("Is_Index", "on"));
		Assert.Contains("添加成功", b.Alerts());
		// An anonymous browser then checks that the home page shows the new poll.
		Assert.Equal("选项一,选项二", site.Sql("select group_concat(o_option) from Lb_VoteOption where o_vid=(select v_id from Lb_Vote where v_title='新增调查')"));
		string home = new Browser(site).Get("index.aspx");
		Assert.Contains("<div id=\"votetitle\">新增调查</div>", home);
		Assert.Contains("value=\"选项二\"", home);
	}

	[Fact]
	public void PollsListHomeFlagEditAndDeleteWithOptions()
	{
		// Poll 甲 is on the home page with two options; poll 乙 is not on it and has none.
		site.Sql("insert into Lb_Vote(v_title,v_index) values('调查甲',1); insert into Lb_Vote(v_title,v_index) values('调查乙',0);"
			+ "insert into Lb_VoteOption(o_option,o_vid) select '甲项一',v_id from Lb_Vote where v_title='调查甲';"
			+ "insert into Lb_VoteOption(o_option,o_vid) select '甲项二',v_id from Lb_Vote where v_title='调查甲';");
		string id = site.Sql("select v_id from Lb_Vote where v_title='调查甲'");
		var b = site.Login();
		b.Get("admin_vote.aspx");
		Assert.Contains("<td>调查甲</td><td>Yes</td><td><a href=\"admin_voteEdit.aspx?vid=" + id + "\">编辑</a>", b.Html);
		Assert.Contains("<td>调查乙</td><td>No</td>", b.Html);

		b.Get("admin_voteEdit.aspx?vid=" + id);
		Assert.Contains("value=\"调查甲\"", b.Html);
		Assert.Contains("checked=\"checked\"", b.Html);
		// The edit form lists the options one per line, each ending in a line break.
		Assert.Contains("甲项一\n甲项二\n</textarea>", b.Html);
		// A null value drops the checkbox from the post, which unchecks the home flag; the three
		// new options replace the old two.
		b.Post("Submit", ("SelbeNix_Title", "调查丙"), ("LbNew_Vote", "丙项一\r\n丙项二\r\n丙项三"), ("Is_Index", null));
		Assert.Contains("修改成功", b.Alerts());
		// sqlite3 prints the columns of a row joined by "|", so the row reads title|flag|options.
		Assert.Equal("调查丙|0|丙项一,丙项二,丙项三", site.Sql("select v_title,v_index,(select group_concat(o_option) from Lb_VoteOption where o_vid=v_id) from Lb_Vote where v_id=" + id));

		b.Get("admin_vote.aspx");
		b.Click("调查丙", "删除");
		Assert.Contains("删除成功", b.Alerts());
		// Deleting the poll also removes its options: both counts are 0.
		Assert.Equal("0|0", site.Sql("select (select count(*) from Lb_Vote where v_id=" + id + "),(select count(*) from Lb_VoteOption where o_vid=" + id + ")"));
	}
}
