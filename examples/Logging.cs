using Garrirel.Integration.Framework;

namespace Examples
{
	/// <summary>
	/// J1: logging &lt;product&gt; &lt;method&gt; &lt;message&gt; [arguments...] logs a warning, an
	/// exception and an information entry to the default appender (standard error).
	/// </summary>
	public static class Logging
	{
		public static void Run(string[] args)
		{
			object[] arguments = new object[args.Length - 3];
			System.Array.Copy(args, 3, arguments, 0, arguments.Length);
			Log.ProductName = args[0];
			Log.Warning(null, args[1], EventType.Warning, args[2], arguments);
			Log.Exception(null, args[1], EventType.Error, args[2], arguments);
			Log.Information(null, args[1], args[2], arguments);
		}
	}
}
