/*
 * Looks up the localized format string stored under the enum name plus ".Expanded" and fills its
 * placeholders with the given arguments, with null arguments replaced by empty strings.
 */
using System;

namespace Garrirel.Integration.Framework.Localization
{
	public class FormatMessageBoxExpandedText
	{
		public static string Get(MessageBoxExpandedText text, params string[] additional)
		{			
			for (int x = 0; x < additional.Length; x++)
				if (additional[x] == null || additional[x] == string.Empty)
					additional[x] = "";
			string formatString = Language.GetLocalizedMessageString(text.ToString() + ".Expanded");
			return String.Format(formatString, additional);
		}
	}
}
