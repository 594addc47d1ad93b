/*
 * Builds relative links from ids; for example, NewsUrl(5) gives show.aspx?nid=5.
 */
namespace Selbenix
{
	/// <summary>
	/// 新闻与类别的地址
	/// </summary>
	public class url
	{
		public string NewsUrl(int nid)
		{
			return "show.aspx?nid=" + nid;
		}

		public string ClassUrl(int classid)
		{
			return "class.aspx?classid=" + classid;
		}
	}
}
