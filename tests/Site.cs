using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Starts the site as README does (start.sh), on a free loopback port with a fresh database.
public class Site : IDisposable
{
	public readonly string Root, Db;
	public readonly int Port;
	readonly Process process;

	public Site()
	{
		Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
		string dir = Directory.CreateTempSubdirectory("news").FullName;
		Db = Path.Combine(dir, "news.db");
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var info = new ProcessStartInfo(Path.Combine(Root, "start.sh"), Port.ToString()) { RedirectStandardOutput = true, RedirectStandardError = true };
		info.Environment["NEWS_DB"] = Db;
		process = Process.Start(info);
		process.OutputDataReceived += (s, e) => {};
		process.ErrorDataReceived += (s, e) => {};
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		// Ready when the site itself answers: nginx's 502 page, before the fastcgi socket is up, has no __VIEWSTATE.
		var browser = new Browser(this);
		for (int i = 0; ; i++)
		{
			try
			{
				if (browser.Get("index.aspx").Contains("__VIEWSTATE") || i >= 300)
					break;
			}
			catch (HttpRequestException) when (i < 300) {}
			Thread.Sleep(500);
		}
	}

	// Runs SQL on the site's database with sqlite3 and gives back its output.
	public string Sql(string sql)
	{
		var p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Db, sql }) { RedirectStandardOutput = true });
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output.Trim();
	}

	// A browser logged in through admin_login.aspx.
	public Browser Login(string name = "admin", string password = "admin")
	{
		var b = new Browser(this);
		b.Get("admin_login.aspx");
		b.Post("Submit", ("userName", name), ("passWord", password));
		Assert.Contains("admin_main.htm", b.Html);
		return b;
	}

	// A GIF of the given size, its LZW codes kept at 8 bits by a clear code every 120 pixels.
	public static byte[] Gif(int width, int height)
	{
		var data = new List<byte>();
		for (int i = 0; i < width * height; i++)
		{
			if (i % 120 == 0)
				data.Add(128);
			data.Add((byte)(i / width * 7 % 120));
		}
		data.Add(129);
		var gif = new List<byte>(System.Text.Encoding.ASCII.GetBytes("GIF89a"));
		gif.AddRange(new byte[] { (byte)width, (byte)(width >> 8), (byte)height, (byte)(height >> 8), 0xF6, 0, 0 });
		for (int c = 0; c < 128; c++)
			gif.AddRange(new byte[] { (byte)(c * 2), (byte)(255 - c), 128 });
		gif.AddRange(new byte[] { 0x2C, 0, 0, 0, 0, (byte)width, (byte)(width >> 8), (byte)height, (byte)(height >> 8), 0, 7 });
		for (int i = 0; i < data.Count; i += 255)
		{
			var block = data.Skip(i).Take(255).ToList();
			gif.Add((byte)block.Count);
			gif.AddRange(block);
		}
		gif.AddRange(new byte[] { 0, 0x3B });
		return gif.ToArray();
	}

	public void Dispose()
	{
		Process.Start("kill", "-TERM " + process.Id).WaitForExit();
		process.WaitForExit(20000);
	}
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> {}

// A file chosen in the file input whose name ends with Field.
public record Upload(string Field, string FileName, byte[] Data, string Type);

// A browser: keeps cookies, and posts a page's form back with its fields as they stand.
public class Browser
{
	readonly HttpClient client;
	public readonly CookieContainer Cookies = new CookieContainer();
	public string Html, Url;

	public Browser(Site site)
	{
		client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new Uri("http://127.0.0.1:" + site.Port + "/"), Timeout = TimeSpan.FromMinutes(3) };
	}

	public string Get(string url)
	{
		return Read(client.GetAsync(url).GetAwaiter().GetResult());
	}

	string Read(HttpResponseMessage response)
	{
		Url = response.RequestMessage.RequestUri.PathAndQuery.TrimStart('/');
		Html = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
		return Html;
	}

	static string Attr(string tag, string name)
	{
		var m = Regex.Match(tag, "\\s" + name + "=(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);
		return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value) : null;
	}

	// The fields a browser would send: inputs, checked boxes, selected options, text areas.
	public List<KeyValuePair<string, string>> Fields()
	{
		var fields = new List<KeyValuePair<string, string>>();
		foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
		{
			string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
			if (name == null || type == "submit" || type == "button" || type == "image" || type == "file"
				|| ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "\\schecked\\b", RegexOptions.IgnoreCase)))
				continue;
			fields.Add(new(name, Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "")));
		}
		foreach (Match m in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
		{
			var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().ToList();
			var chosen = options.FirstOrDefault(o => Regex.IsMatch(o.Value, "\\sselected\\b", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
			if (chosen != null && Attr(m.Value, "name") != null)
				fields.Add(new(Attr(m.Value, "name"), Attr(chosen.Value, "value")));
		}
		foreach (Match m in Regex.Matches(Html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			fields.Add(new(Attr(m.Value, "name"), WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'))));
		return fields;
	}

	// Posts the current page's form back. Names end with the field's own ID ("$user1$username"
	// matches by suffix); a name given with a null value is dropped; button is the clicked one:
	// a submit input sends its name and value.
	public string Post(string button, params (string name, object value)[] changes)
	{
		var fields = Fields();
		foreach (var (name, value) in changes)
		{
			int i = fields.FindIndex(f => f.Key == name || f.Key.EndsWith("$" + name));
			string key = i >= 0 ? fields[i].Key : name;
			if (i >= 0)
				fields.RemoveAt(i);
			if (value != null && !(value is Upload))
				fields.Add(new(key, value.ToString()));
		}
		if (button != null)
		{
			string input = Regex.Match(Html, "<input\\b[^>]*name=\"([^\"]*\\$)?" + Regex.Escape(button) + "\"[^>]*>").Value;
			Assert.NotEmpty(input);
			if (Attr(input, "type") == "submit")
				fields.Add(new(Attr(input, "name"), Attr(input, "value") ?? ""));
			else
			{
				// any other button posts only through its onclick's __doPostBack, unless the onclick returns first
				var click = Regex.Match(Attr(input, "onclick") ?? "", "^(.*?)__doPostBack\\('([^']*)'");
				if (!click.Success || click.Groups[1].Value.Contains("return"))
					return Html;
				fields.RemoveAll(f => f.Key == "__EVENTTARGET");
				fields.Add(new("__EVENTTARGET", click.Groups[2].Value));
			}
		}
		var form = Regex.Match(Html, "<form\\b[^>]*>", RegexOptions.IgnoreCase).Value;
		string action = Attr(form, "action");
		HttpContent content;
		if (form.Contains("multipart/form-data"))
		{
			var multi = new MultipartFormDataContent();
			foreach (var f in fields)
				multi.Add(new StringContent(f.Value), f.Key);
			foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*type=\"file\"[^>]*>", RegexOptions.IgnoreCase))
			{
				string name = Attr(m.Value, "name");
				var upload = changes.Select(c => c.value as Upload).FirstOrDefault(u => u != null && (name == u.Field || name.EndsWith("$" + u.Field)))
					?? new Upload(name, "", new byte[0], "application/octet-stream");
				var part = new ByteArrayContent(upload.Data);
				part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(upload.Type);
				part.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"", FileName = "\"" + upload.FileName + "\"" };
				multi.Add(part);
			}
			content = multi;
		}
		else
			content = new FormUrlEncodedContent(fields);
		return Read(client.PostAsync(new Uri(new Uri(client.BaseAddress, Url), action ?? Url), content).GetAwaiter().GetResult());
	}

	// Clicks the grid link `label` in the table row holding `text`; an edit row's boxes are named ctl00, ctl01, ...
	public string Click(string text, string label, params (string, object)[] changes)
	{
		string row = Html.Split("<tr").First(r => r.Contains(text));
		string target = Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + label + "</a>").Groups[1].Value;
		return Post(null, changes.Append(("__EVENTTARGET", target)).ToArray());
	}

	// The messages of the page's alert() calls.
	public string[] Alerts()
	{
		return Regex.Matches(Html, "alert\\('([^']*)'\\)").Select(m => m.Groups[1].Value).ToArray();
	}
}
