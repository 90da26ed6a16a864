/*
 * Holds category names as string constants for the category parameter of Log.Trace. Because they
 * are const, their values are copied into calling assemblies at compile time. A changed value
 * therefore reaches callers only after they are rebuilt.
 */
namespace Garrirel.Integration.Framework
{
	public class TraceCategory
	{
		public const string ServiceProvider = "Service Provider";
		public const string Service = "Service";
		public const string ProxyManager = "Proxy Manager";
		public const string Message = "Message";
		public const string Repository = "Repository";
		public const string ServiceManager = "Service Manager";
		public const string Metadata = "Metadata";
		public const string Changelist = "Changelist";
		public const string Xps = "Xps";
		/// <summary>
		/// The constant's text is "Integration", not its member name.
		/// </summary>
		public const string Core = "Integration";
		public const string AccountsData = "Accounts Data";
		public const string Security = "Security";
		public const string UserInterface = "User Interface";
		public const string ConfigurationProvider = "Configuration Provider";
		public const string ImportException = "Import Exception";
		public const string Localization = "Localization";
		public const string SerializableDictionary = "Serializable Dictionary";
	}
}
