using System;
using Garrirel.Integration.Framework.Localization;

namespace Examples
{
	/// <summary>
	/// J2: localization &lt;MessageBoxText&gt; [format values...] prints the message, its expanded
	/// text filled with the values, and the sizes of the Integration icon and the Error 16 image.
	/// </summary>
	public static class Localization
	{
		public static void Run(string[] args)
		{
			Language.Initialize();
			string[] values = new string[args.Length - 1];
			Array.Copy(args, 1, values, 0, values.Length);
			Console.WriteLine(Language.GetLocalizedMessageString((MessageBoxText)Enum.Parse(typeof(MessageBoxText), args[0])));
			Console.WriteLine(FormatMessageBoxExpandedText.Get((MessageBoxExpandedText)Enum.Parse(typeof(MessageBoxExpandedText), args[0]), values));
			Console.WriteLine("Icon Integration: " + Resources.GetIcon("Integration").Size);
			Console.WriteLine("Disabled Error 16: " + Resources.GetDisabledImage(Resources.GetImage("Error 16"), true).Size);
		}
	}
}
