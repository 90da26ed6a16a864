namespace Garrirel.Integration.Framework.Localization
{
	/// <summary>
	/// Resource names and embedded image paths take CurrentLocale as a prefix. Set it before any
	/// Initialize call.
	/// </summary>
	public class Locale
	{
		//should only need to set this once.
		public static string CurrentLocale = "Default";
	
		public Locale()
		{
		}
	}
}
