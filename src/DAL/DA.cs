/*
 * Static helpers that each build their own connection from strConn, so callers never hold one.
 * dataTable lets the adapter open and close it, dataReader leaves it for the reader to close, and
 * executeSql closes it on return.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Web;

namespace news.DAL
{
	/// <summary>
	/// 数据访问：数据库文件由 web.config 的 db 设定（相对站点根目录），环境变量 NEWS_DB 可另指。
	/// </summary>
	public class DA
	{
		/// <summary>
		/// The path is joined to the site root, so a relative value resolves under it. Path.Combine
		/// keeps an absolute value as it is.
		/// </summary>
		public static string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
			+ System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, Environment.GetEnvironmentVariable("NEWS_DB") ?? ConfigurationManager.AppSettings["db"]);

		public static DataTable dataTable(string sql)
		{
			DataSet ds = new DataSet();
			new OleDbDataAdapter(sql, new OleDbConnection(strConn)).Fill(ds, "table");
			return ds.Tables[0];
		}

		//读取器关闭时连接随之关闭
		public static OleDbDataReader dataReader(string sql)
		{
			OleDbConnection conn = new OleDbConnection(strConn);
			conn.Open();
			try
			{
				return new OleDbCommand(sql, conn).ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				// Closing here matters because no reader exists yet to close the connection.
				conn.Close();
				throw;
			}
		}

		public static int executeSql(string sql)
		{
			using (OleDbConnection conn = new OleDbConnection(strConn))
			{
				conn.Open();
				return new OleDbCommand(sql, conn).ExecuteNonQuery();
			}
		}
	}
}
