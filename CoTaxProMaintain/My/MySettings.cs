namespace CoTaxProMaintain.My
{
	/// <summary>
	/// The project's settings; it declares none.
	/// </summary>
	internal sealed partial class MySettings : System.Configuration.ApplicationSettingsBase
	{
		static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

		internal static MySettings Default
		{
			get
			{
				return defaultInstance;
			}
		}
	}
}
