/*
 * Keeps one OLE DB connection for a page. CheckCookies copies the signed-in user's grade from APP
 * into grade. DBopen must run before the Execute and CreateDataSet methods, since they all use the
 * opened connection, and DBclose ends it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using news.DAL;

namespace Selbenix
{
	/// <summary>
	/// 页面用的数据库连接：DBopen 后执行，DBclose 关闭
	/// </summary>
	public class Conn
	{
		public int grade;
		private OleDbConnection conn;

		public void CheckCookies(int needGrade)
		{
			news.app.APP.CheckCookies(needGrade);
			grade = news.app.APP.grade;
		}

		public void DBopen()
		{
			conn = new OleDbConnection(DA.strConn);
			conn.Open();
		}

		public void DBclose()
		{
			if (conn != null)
				conn.Close();
		}

		public OleDbDataReader ExecuteOleDbDataReader(string sql)
		{
			// The reader needs this connection open, so read it through before DBclose.
			return new OleDbCommand(sql, conn).ExecuteReader(CommandBehavior.Default);
		}

		public int ExecuteSql(string sql)
		{
			return new OleDbCommand(sql, conn).ExecuteNonQuery();
		}

		public DataSet CreateDataSet(string sql, string tableName)
		{
			DataSet ds = new DataSet();
			new OleDbDataAdapter(sql, conn).Fill(ds, tableName);
			return ds;
		}

		//弹出提示后转到 url
		public void alert(string message, string url)
		{
			HttpContext.Current.Response.Write("<script language='javascript'>alert('" + message + "');location.href='" + url + "';</script>");
		}

		public int ChangeToInt(string s)
		{
			// int.Parse throws on null, empty or non-numeric text such as "12a".
			return int.Parse(s);
		}
	}
}
