using System;
using Garrirel.Integration.Framework.Storage;

namespace Examples
{
	/// <summary>
	/// J3: storage &lt;file&gt; [values...] stores the values in the file, reloads them through a
	/// second StorageFile and prints them; with no values it prints what the file holds.
	/// </summary>
	public static class Storage
	{
		public static void Run(string[] args)
		{
			string[] values = new string[args.Length - 1];
			Array.Copy(args, 1, values, 0, values.Length);
			using(StorageFile file = new StorageFile(args[0], typeof(string[])))
			{
				file.DataModified += delegate { Console.WriteLine("DataModified"); };
				if(values.Length > 0)
					file.Set(values);
				using(StorageFile reloaded = new StorageFile(args[0], typeof(string[])))
					Console.WriteLine("Stored in " + StorageLocations.ProductName + " storage: " + string.Join(", ", (string[])reloaded.Get()));
			}
		}
	}
}
