/*
 * Runs the CoTaxProMaintain plug-in under the DBMaintain host against in-memory SQLite databases.
 * The tests cover the whole upgrade chain, reading the version from the Version table, splitting a
 * script into batches at GO lines, progress reports, and what a failing batch leaves behind. The
 * host's log goes into a StringWriter, so tests can check its messages.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DBMaintain;
using Xunit;

public class CoTaxProMaintainTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own host, plug-in and log.
	/// </summary>
	readonly DBMaintain.Engine host = new DBMaintain.Engine();
	readonly CoTaxProMaintain.Engine product = new CoTaxProMaintain.Engine();
	readonly StringWriter log = new StringWriter();

	public CoTaxProMaintainTests()
	{
		// Sends everything the host logs into the log field, which later assertions search with
		// log.ToString().
		host.Log.Writer = log;
	}

	/// <summary>
	/// A step of the plug-in's own kind that runs the given body script.
	/// </summary>
	class Script : CoTaxProMaintain.Step
	{
		/// <summary>
		/// Gives only the body script, as UTF-8 bytes; every other constructor argument is null.
		/// </summary>
		public Script(string sql) : base(null, null, null, Encoding.UTF8.GetBytes(sql), null)
		{
		}
	}

	/// <summary>
	/// Runs a query, fails the test if the query does not succeed, and counts the rows of the first
	/// result table.
	/// </summary>
	int Rows(Database db, string sql)
	{
		DataSet ds = null;
		Assert.True(db.ExecuteWithResults(sql, ref ds));
		return ds.Tables[0].Rows.Count;
	}

	[Fact]
	public void UpgradesANewDatabaseToTheFileVersionThenFindsNothingToDo()
	{
		using (Database db = new Database(host, ":memory:"))
		{
			List<IStep> steps = new List<IStep>();
			// Collects each step the host reports as done, so the count shows how many steps ran.
			host.StepDone += steps.Add;
			Assert.True(host.Upgrade(product, db));
			// A new, empty database runs 78 steps to reach the version the plug-in carries.
			Assert.Equal(78, steps.Count);
			Assert.Equal("24.0.0.4010", product.ProductInfo.Version(db).ToString());
			steps.Clear();
			// A second upgrade finds the database already at that version and runs no step.
			Assert.True(host.Upgrade(product, db));
			Assert.Empty(steps);
		}
	}

	[Theory]
	[InlineData("MajorVersion,MinorVersion,SpecialVersion,Build", 1, "6.2.1.992")]
	[InlineData("MajorVersion,MinorVersion,Build", 1, "6.2.0.992")]
	[InlineData("MajorVersion,MinorVersion,SpecialVersion,Build", 2, "0.0.0.0")]
	public void ReadsTheVersionWithOrWithoutSpecialVersion(string columns, int rows, string expected)
	{
		using (Database db = new Database(host, ":memory:"))
		{
			DataSet ds = null;
			// Gives each named column the form "x int NOT NULL DEFAULT 0", so the DEFAULT VALUES
			// inserts below fill every column with zero.
			db.ExecuteWithResults("CREATE TABLE Version (" + string.Join(", ", columns.Split(',').Select(c => c + " int NOT NULL DEFAULT 0")) + ")", ref ds);
			for (int i = 0; i < rows; i++)
				db.ExecuteWithResults("INSERT INTO Version DEFAULT VALUES", ref ds);
			db.SetVersion(new Version(6, 2, 1, 992, "CoTax SA"));
			Assert.Equal(expected, product.ProductInfo.Version(db).ToString());
			// The log warns about the Version table exactly when it does not hold one row.
			Assert.Equal(rows != 1, log.ToString().Contains("Table 'Version' doesn't contain one row"));
		}
	}

	/// <summary>
	/// Only "GO" followed by CRLF splits a script. Four batches report 25, 50, 75 and 100. The
	/// second case has a duplicate table, so it stops after the first of three batches, having
	/// reported 33. The bare LF and lowercase cases do not split at all; they fail with no progress
	/// reported.
	/// </summary>
	[Theory]
	[InlineData("CREATE TABLE a (x int)\r\nGO\r\nCREATE TABLE b (x int)\r\nGO\r\nCREATE TABLE c (x int)\r\nGO\r\nCREATE TABLE d (x int)", true, "25 50 75 100", 4)]
	[InlineData("CREATE TABLE a (x int)\r\nGO\r\nCREATE TABLE a (x int)\r\nGO\r\nCREATE TABLE c (x int)\r\nGO\r\n", false, "33", 1)]
	[InlineData("CREATE TABLE a (x int)\r\nGO\nCREATE TABLE b (x int)\r\n", false, "", -1)]
	[InlineData("CREATE TABLE a (x int)\r\ngo\r\nCREATE TABLE b (x int)\r\n", false, "", -1)]
	public void SplitsBatchesOnGoCrLfReportsProgressAndStopsAtAFailingBatch(string sql, bool ok, string progress, int tables)
	{
		using (Database db = new Database(host, ":memory:"))
		{
			List<int> reports = new List<int>();
			// Keeps only the percentage of each report.
			db.Progress += (percent, text) => reports.Add(percent);
			Assert.Equal(ok, new Script(sql).Execute(db, host.Log));
			Assert.Equal(progress, string.Join(" ", reports));
			// -1 skips the table count for the cases whose script is not split.
			if (tables >= 0)
				Assert.Equal(tables, Rows(db, "SELECT name FROM sqlite_master"));
		}
	}

	[Fact]
	public void AFailingBatchStopsTheChainAndSaysWhere()
	{
		using (Database db = new Database(host, ":memory:"))
		{
			DataSet ds = null;
			db.ExecuteWithResults("CREATE TABLE Version (MajorVersion int, MinorVersion int, SpecialVersion int, Build int)", ref ds);
			List<IStep> steps = new List<IStep>();
			host.StepDone += steps.Add;
			Assert.False(host.Upgrade(product, db));
			// The failing step is not reported as done.
			Assert.Empty(steps);
			// The log names the failing step and the version the database stays at.
			Assert.Contains("CoTaxProMaintain.V000ToV509: The script failed; the database stays at 0.0.0.0", log.ToString());
			Assert.Contains("CREATE TABLE Version", log.ToString());
			// The Version table is still empty, so the failed step wrote no version.
			Assert.Equal(0, Rows(db, "SELECT * FROM Version"));
		}
	}
}
