/*
 * Provides localized text from three resource managers, for forms, messages and plain strings,
 * each built by Initialize from Locale.CurrentLocale. Every lookup goes through
 * _getLocalizedString under one shared lock, so a lookup cannot run while Initialize replaces the
 * managers or Dispose releases them. Before Initialize runs, the managers are null and lookups
 * return empty strings. Message lookups turn a missing key into an empty string, while form and
 * string lookups can return null. Dispose releases the resources the managers have cached.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Garrirel.Integration.Framework.Functions;

namespace Garrirel.Integration.Framework.Localization
{
	/// <summary>
	/// Language provides functions and access to localized string resources.
	/// When the application is shutting down, <see cref="Dispose"/> the <see cref="Language"/>.
	/// </summary>
	public class Language
	{
        protected static string DebugCategory = "Localization";
        private static readonly object ACCESSLOCK = new object();

		// both should only be needed once per application
		private static System.Resources.ResourceManager _formLocalizationManager = null;
		private static System.Resources.ResourceManager _messageLocalizationManager = null;
		private static System.Resources.ResourceManager _stringLocalizationManager = null;

        /// <summary>
        /// initializes localization, can safely be called more than once.
        /// </summary>
        public static void Initialize()
        {
            lock (ACCESSLOCK)
            {
                // The base name joins the prefix, the locale and the suffix, so locale "Default"
                // gives "Garrirel.Integration.Framework.Localization.Default.Forms"; calling
                // Initialize again after changing Locale.CurrentLocale replaces all three
                // managers.
                _formLocalizationManager = new ResourceManager(Strings.Append("Garrirel.Integration.Framework.Localization.", Locale.CurrentLocale, ".Forms"), System.Reflection.Assembly.GetExecutingAssembly());
                _messageLocalizationManager = new ResourceManager(Strings.Append("Garrirel.Integration.Framework.Localization.", Locale.CurrentLocale, ".Messages"), System.Reflection.Assembly.GetExecutingAssembly());
                _stringLocalizationManager = new ResourceManager(Strings.Append("Garrirel.Integration.Framework.Localization.", Locale.CurrentLocale, ".Strings"), System.Reflection.Assembly.GetExecutingAssembly());
            }
        }

        public static string GetLocalizedFormString(string localizeTag)
        {
            return _getLocalizedString(_formLocalizationManager, localizeTag);
        }
        /// <summary>
        /// The manager returns null for a key it lacks, and this overload turns that into an empty
        /// string, so callers such as String.Format always get a usable format.
        /// </summary>
        public static string GetLocalizedMessageString(string localizeTag)
        {
            string message = _getLocalizedString(_messageLocalizationManager, localizeTag);
            if (message == null)
                return string.Empty;
            else
                return message;
        }
		public static string GetLocalizedMessageString(MessageBoxText localizeTag)
		{
			return GetLocalizedMessageString(localizeTag.ToString());
		}
        /// <summary>
        /// Appends ".Expanded" to the member name, so SaveUpdateIssues reads the key
        /// "SaveUpdateIssues.Expanded" from the messages resources.
        /// </summary>
        public static string GetLocalizedMessageString(MessageBoxExpandedText localizeTag)
        {
            return GetLocalizedMessageString(localizeTag.ToString() + ".Expanded");
        }
        public static string GetLocalizedString(string localizeTag)
        {
            return _getLocalizedString(_stringLocalizationManager, localizeTag);
        }
		/// <summary>
		/// The parts are concatenated by Strings.Append into one key before the lookup, so no
		/// separator is added between them.
		/// </summary>
		public static string GetLocalizedString(params string[] localizeTagParts)
		{
			return _getLocalizedString(_stringLocalizationManager, Strings.Append(localizeTagParts));
		}
        private static string _getLocalizedString(System.Resources.ResourceManager manager, string localizeTag)
        {
            lock (ACCESSLOCK)
            {
                // A null manager means Initialize has not run; it and a null or empty tag give an
                // empty string instead of an exception.
                if (manager == null || localizeTag == null || localizeTag == string.Empty)
                    return string.Empty;
                string output = manager.GetString(localizeTag);
                if (output != null)
                {
                    // Resource text stores line breaks as the two characters backslash and n, and
                    // these are turned into real newlines here.
                    output = output.Replace("\\n", "\n");
                }
                return output;
            }
		}

		/// <summary>
		/// Releases all resources held by the language.
		/// </summary>
		/// <remarks>This should be called when the application closes.</remarks>
		public static void Dispose()
		{
            lock (ACCESSLOCK)
            {
                if (_formLocalizationManager != null)
                {
                    _formLocalizationManager.ReleaseAllResources();
                }
                if (_messageLocalizationManager != null)
                {
                    _messageLocalizationManager.ReleaseAllResources();
                }
                if (_stringLocalizationManager != null)
                {
                    _stringLocalizationManager.ReleaseAllResources();
                }
            }
		}


		protected int Rebuild=0x1a;
	}
}
