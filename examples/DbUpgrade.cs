using System;
using System.IO;
using DBMaintain;

namespace Examples
{
	/// <summary>
	/// The host's part of a database upgrade: opens (or creates) the SQLite file given, loads the CoTaxProMaintain
	/// plug-in, prints the database version, upgrades it printing each step, and prints the final version.
	/// </summary>
	public static class DbUpgrade
	{
		public static void Run(string[] args)
		{
			Engine host = new Engine();
			IProductEngine product = host.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CoTaxProMaintain.dll"));
			using (Database db = new Database(host, args[0]))
			{
				Console.WriteLine($"{product.ProductInfo.Name} database version {product.ProductInfo.Version(db)}");
				host.StepDone += step => Console.WriteLine($"{step.GetType().Name}: {step.SourceVersion} -> {step.TargetVersion}");
				bool done = host.Upgrade(product, db);
				Console.WriteLine($"{(done ? "Upgraded" : "Upgrade failed")}; version {product.ProductInfo.Version(db)}");
			}
		}
	}
}
