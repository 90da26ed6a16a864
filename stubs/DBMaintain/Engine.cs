// Stand-in for the maintenance host's engine (DBMaintain, not served by any registry), written from the
// calls of CoTaxProMaintain: Engine, Server, Version and Log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DBMaintain
{
	/// <summary>
	/// Loads a product plug-in and upgrades a database along the plug-in's steps, linked by their from and to versions.
	/// </summary>
	public class Engine
	{
		/// <summary>
		/// The steps a product registers; their order does not matter.
		/// </summary>
		public List<IStep> Steps { get; } = new List<IStep>();

		public Log Log { get; } = new Log();

		/// <summary>
		/// Raised after a step has run and its target version is recorded.
		/// </summary>
		public event Action<IStep> StepDone;

		public Version CreateVersion(int major, int minor, int revision, int build, string product)
		{
			return new Version(major, minor, revision, build, product);
		}

		/// <summary>
		/// Token substitution on a script before it is split; no tokens are known, so the text is returned as is.
		/// </summary>
		public string Replace(string sql)
		{
			return sql;
		}

		/// <summary>
		/// Loads the plug-in assembly from a file and builds its product engine.
		/// </summary>
		public IProductEngine Load(string path)
		{
			Type type = Assembly.LoadFrom(path).GetExportedTypes().First(t => !t.IsAbstract && typeof(IProductEngine).IsAssignableFrom(t));
			return (IProductEngine)Activator.CreateInstance(type);
		}

		/// <summary>
		/// Reads the database version, then runs the step starting at it (pre, body, post) and records its target,
		/// until no step starts at the version reached. Stops at the first failure and logs where.
		/// </summary>
		public bool Upgrade(IProductEngine product, Database database)
		{
			Version version = product.ProductInfo.Version(database);
			IStep step;
			while ((step = product.MaintainEngine.Steps.FirstOrDefault(s => s.SourceVersion.Equals(version))) != null)
			{
				string failed = !step.ExecutePre(database, Log) ? "pre script" : !step.Execute(database, Log) ? "script"
					: !step.ExecutePost(database, Log) ? "post script" : !database.SetVersion(step.TargetVersion) ? "version record" : null;
				if (failed != null)
				{
					Log.Log(Log.ELevel.Error, step.GetType().FullName, $"The {failed} failed; the database stays at {version}. {database.LastError}");
					return false;
				}
				version = step.TargetVersion;
				StepDone?.Invoke(step);
			}
			return true;
		}
	}

	/// <summary>
	/// The server a database lives on; here it only leads to the engine.
	/// </summary>
	public class Server
	{
		public Server(Engine engine)
		{
			Engine = engine;
		}

		public Engine Engine { get; }
	}

	/// <summary>
	/// A product's database version (major.minor.revision.build), equal by value.
	/// </summary>
	public class Version
	{
		public Version(int major, int minor, int revision, int build, string product)
		{
			Major = major;
			Minor = minor;
			Revision = revision;
			Build = build;
			Product = product;
		}

		public int Major { get; }
		public int Minor { get; }
		public int Revision { get; }
		public int Build { get; }
		public string Product { get; }

		public override bool Equals(object obj)
		{
			Version v = obj as Version;
			return v != null && v.Major == Major && v.Minor == Minor && v.Revision == Revision && v.Build == Build && v.Product == Product;
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public override string ToString()
		{
			return $"{Major}.{Minor}.{Revision}.{Build}";
		}
	}

	/// <summary>
	/// Writes entries from Warning up to Writer. The method sits in a base class because a C# class cannot
	/// declare a member named like itself.
	/// </summary>
	public abstract class LogBase
	{
		public TextWriter Writer { get; set; } = Console.Error;

		public void Log(DBMaintain.Log.ELevel level, string source, string message)
		{
			if (level >= DBMaintain.Log.ELevel.Warning)
				Writer.WriteLine($"{level} {source}: {message}");
		}
	}

	public class Log : LogBase
	{
		public enum ELevel
		{
			Debug,
			Warning,
			Error,
			eFatal
		}
	}
}
