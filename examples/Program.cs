using System;

namespace Examples
{
	/// <summary>
	/// Runs the example named by the first argument: the static Run(string[]) of the class
	/// Examples.&lt;name&gt;, given the remaining arguments.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Type example = args.Length == 0 ? null : Type.GetType("Examples." + args[0], false, true);
			if(example == null)
			{
				Console.Error.WriteLine("usage: Examples.exe <example> [arguments]");
				return 2;
			}
			string[] rest = new string[args.Length - 1];
			Array.Copy(args, 1, rest, 0, rest.Length);
			example.GetMethod("Run").Invoke(null, new object[] { rest });
			return 0;
		}
	}
}
