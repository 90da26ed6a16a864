// Stand-in for the maintenance host's database (DBMaintain), written from the calls of CoTaxProMaintain.
// It runs the SQL for real on SQLite through Mono.Data.Sqlite.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace DBMaintain
{
	/// <summary>
	/// An open database file (created when absent) on which scripts run batch by batch.
	/// </summary>
	public class Database : IDisposable
	{
		readonly SqliteConnection _Connection;

		public Database(Engine engine, string file)
		{
			Server = new Server(engine);
			_Connection = new SqliteConnection("Data Source=" + file);
			_Connection.Open();
		}

		public Server Server { get; }

		/// <summary>
		/// The error of the last statement that failed.
		/// </summary>
		public string LastError { get; private set; }

		/// <summary>
		/// Raised by SetProgress with the percentage done and a text.
		/// </summary>
		public event Action<int, string> Progress;

		/// <summary>
		/// Runs one batch and fills ds with its result sets. On error it keeps the message and the batch in LastError
		/// and returns false.
		/// </summary>
		public bool ExecuteWithResults(string sql, ref DataSet ds)
		{
			ds = new DataSet();
			try
			{
				using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, _Connection))
					adapter.Fill(ds);
				return true;
			}
			catch (SqliteException e)
			{
				LastError = $"{e.Message} in batch:\n{sql}";
				return false;
			}
		}

		public void SetProgress(int percent, string text)
		{
			Progress?.Invoke(percent, text);
		}

		/// <summary>
		/// Records v in the one row of the Version table; a table without SpecialVersion gets no revision.
		/// </summary>
		public bool SetVersion(Version v)
		{
			return Update(v, "UPDATE Version SET MajorVersion = @Major, MinorVersion = @Minor, SpecialVersion = @Revision, Build = @Build")
				|| Update(v, "UPDATE Version SET MajorVersion = @Major, MinorVersion = @Minor, Build = @Build");
		}

		bool Update(Version v, string sql)
		{
			using (SqliteCommand command = new SqliteCommand(sql, _Connection))
			{
				command.Parameters.AddWithValue("@Major", v.Major);
				command.Parameters.AddWithValue("@Minor", v.Minor);
				command.Parameters.AddWithValue("@Revision", v.Revision);
				command.Parameters.AddWithValue("@Build", v.Build);
				try
				{
					return command.ExecuteNonQuery() == 1;
				}
				catch (SqliteException e)
				{
					LastError = e.Message;
					return false;
				}
			}
		}

		public void Dispose()
		{
			_Connection.Dispose();
		}
	}
}
