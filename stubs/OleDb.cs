// Stand-in for System.Data.OleDb: Mono has no OLE DB and Linux no Jet engine, so these
// classes, compiled into the site's assembly, hand the pages' Jet SQL to SQLite through
// Mono.Data.Sqlite. Only the members the project calls are here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbException : Exception
	{
		public OleDbException(string message, Exception inner) : base(message, inner) {}
	}

	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection sqlite;

		public OleDbConnection(string connectionString)
		{
			// The Jet connection string names the database file in Data Source.
			string file = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
			sqlite = new SqliteConnection("Data Source=" + file + ";Version=3;Default Timeout=30");
		}

		public ConnectionState State { get { return sqlite.State; } }

		public void Open()
		{
			try { sqlite.Open(); }
			catch (SqliteException e) { throw new OleDbException(e.Message, e); }
		}

		public void Close() { sqlite.Close(); }

		public void Dispose() { sqlite.Dispose(); }
	}

	public class OleDbCommand
	{
		static readonly Regex top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		static readonly Regex jet = new Regex(@"('(?:[^']|'')*')|\bmid\(|\bisnull\(([^()']*)\)", RegexOptions.IgnoreCase);
		SqliteCommand command;

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			command = new SqliteCommand(ToSqlite(sql), connection.sqlite);
		}

		// Rewrites what SQLite lacks of Jet's SQL, leaving quoted text as it is.
		static string ToSqlite(string sql)
		{
			sql = top.Replace(sql, "select $2 limit $1");
			return jet.Replace(sql, delegate(Match m)
			{
				if (m.Groups[1].Success)
					return m.Value;
				if (m.Groups[2].Success)
					return "(" + m.Groups[2].Value + " is null)";
				return "substr(";
			});
		}

		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			try { return new OleDbDataReader(command.ExecuteReader(behavior)); }
			catch (SqliteException e) { throw new OleDbException(e.Message, e); }
		}

		public int ExecuteNonQuery()
		{
			try { return command.ExecuteNonQuery(); }
			catch (SqliteException e) { throw new OleDbException(e.Message, e); }
		}
	}

	public class OleDbDataReader
	{
		SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }

		// Jet has no 64-bit integers: SQLite's Int64 reads back as Int32.
		internal static object Jet(object value)
		{
			return value is long ? (object)Convert.ToInt32(value) : value;
		}

		public bool Read() { return reader.Read(); }
		public bool HasRows { get { return reader.HasRows; } }
		public int FieldCount { get { return reader.FieldCount; } }
		public string GetName(int i) { return reader.GetName(i); }
		public object GetValue(int i) { return Jet(reader.GetValue(i)); }
		internal Type DeclaredType(int i) { Type t = reader.GetFieldType(i); return t == typeof(long) ? typeof(int) : t == typeof(object) ? typeof(string) : t; }
		public string GetString(int i) { return (string)reader.GetValue(i); }
		public int GetInt32(int i) { return Convert.ToInt32(reader.GetValue(i)); }
		public object this[int i] { get { return GetValue(i); } }
		public object this[string name] { get { return GetValue(reader.GetOrdinal(name)); } }
		public void Close() { reader.Close(); }
	}

	public class OleDbDataAdapter
	{
		string sql;
		OleDbConnection connection;

		public OleDbDataAdapter(string sql, OleDbConnection connection)
		{
			this.sql = sql;
			this.connection = connection;
		}

		public int Fill(DataSet dataSet, string tableName)
		{
			bool wasClosed = connection.State != ConnectionState.Open;
			if (wasClosed)
				connection.Open();
			try
			{
				OleDbDataReader rd = new OleDbCommand(sql, connection).ExecuteReader(CommandBehavior.Default);
				List<object[]> rows = new List<object[]>();
				while (rd.Read())
				{
					object[] row = new object[rd.FieldCount];
					for (int i = 0; i < row.Length; i++)
						row[i] = rd.GetValue(i);
					rows.Add(row);
				}
				DataTable table = dataSet.Tables.Contains(tableName) ? dataSet.Tables[tableName] : dataSet.Tables.Add(tableName);
				for (int i = 0; i < rd.FieldCount; i++)
				{
					// A column takes the type of its first value; an empty one its declared type (a DataRelation needs them equal).
					Type type = rd.DeclaredType(i);
					foreach (object[] row in rows)
						if (row[i] != DBNull.Value) { type = row[i].GetType(); break; }
					if (!table.Columns.Contains(rd.GetName(i)))
						table.Columns.Add(rd.GetName(i), type);
				}
				rd.Close();
				foreach (object[] row in rows)
					table.Rows.Add(row);
				return rows.Count;
			}
			finally
			{
				if (wasClosed)
					connection.Close();
			}
		}
	}
}
