// Stand-in for the maintenance host's step contract (DBMaintain), written from the calls of CoTaxProMaintain:
// IProductEngine, IProductInfo, IStep and the Step base class that runs its own scripts.
using System;
using System.Data;
using System.Diagnostics;
using System.Text;

namespace DBMaintain
{
	/// <summary>
	/// A product plug-in as the host sees it.
	/// </summary>
	public interface IProductEngine
	{
		IProductInfo ProductInfo { get; }
		FileVersionInfo FileVersionInfo { get; }
		Engine MaintainEngine { get; }
	}

	public interface IProductInfo
	{
		string Name { get; }
		Version Version(Database database);
	}

	/// <summary>
	/// One upgrade hop from SourceVersion to TargetVersion; each phase returns false on failure.
	/// </summary>
	public interface IStep
	{
		Version SourceVersion { get; }
		Version TargetVersion { get; }
		bool ExecutePre(Database database, Log log);
		bool Execute(Database database, Log log);
		bool ExecutePost(Database database, Log log);
	}

	/// <summary>
	/// A step with up to three scripts (null means nothing to do). A script is read as UTF-8, passed through
	/// Engine.Replace, split into batches on "GO" + CRLF and run batch by batch with progress, stopping at the first failure.
	/// </summary>
	public abstract class Step : IStep
	{
		readonly byte[] _Pre;
		readonly byte[] _Body;
		readonly byte[] _Post;

		protected Step(Version sourceVersion, Version targetVersion, byte[] pre, byte[] body, byte[] post)
		{
			SourceVersion = sourceVersion;
			TargetVersion = targetVersion;
			_Pre = pre;
			_Body = body;
			_Post = post;
		}

		public Version SourceVersion { get; }
		public Version TargetVersion { get; }

		public bool ExecutePre(Database database, Log log)
		{
			return Run(database, _Pre);
		}

		public bool Execute(Database database, Log log)
		{
			return Run(database, _Body);
		}

		public bool ExecutePost(Database database, Log log)
		{
			return Run(database, _Post);
		}

		bool Run(Database database, byte[] script)
		{
			if (script == null)
				return true;
			string[] batches = database.Server.Engine.Replace(new UTF8Encoding().GetString(script)).Split(new[] { "GO\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < batches.Length; i++)
			{
				DataSet ds = null;
				if (!database.ExecuteWithResults(batches[i], ref ds))
					return false;
				database.SetProgress(Convert.ToInt32((i + 1) * 100d / batches.Length), "");
			}
			return true;
		}
	}
}
