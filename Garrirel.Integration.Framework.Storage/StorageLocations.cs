/*
 * Builds the folder and file paths the integration framework uses, rooted at two static bases: a
 * per-user folder under local application data and a machine-wide one under common application
 * data. Each path property recomputes its path with Path.Combine on every read, so reassigning a
 * base field or ProductName changes all paths derived from it. Client configuration files sit in
 * the machine-wide tree, while the cache, the log, local user configuration and window states sit
 * in the per-user tree.
 */
using System;
using System.IO;

namespace Garrirel.Integration.Framework.Storage
{
    public class StorageLocations
    {

        private static string _productName = "DefaultProduct";
        public static string ProductName
        {
            get
            {
                // A null set through the setter reads back as "Default", which differs from the
                // initial "DefaultProduct", so WindowStates never passes null to Path.Combine,
                // which would throw.
                if (_productName == null)
                    return "Default";

                return _productName;
            }
            set
            {
                _productName = value;
            }
        }

        /// <summary>
        /// Folder were local files for end user is stored.
        /// </summary>
        public static string UserApplicationData = Path.Combine(
                                                Environment.GetFolderPath(
                                                    Environment.SpecialFolder.LocalApplicationData)
                                                    ,"Garrirel\\Integration\\");

        public static string ClientData
        {
            get
            {
                return Path.Combine(CommonApplicationData, "Client Components");
            }
        }
        public static string ClientConfiguration
        {
            get
            {
                return Path.Combine(ClientData, "Configuration");
            }
        }

        /// <summary>
        /// Cache of configuration
        /// </summary>
        public static string ClientCache
        {
            get
            {
                
                return Path.Combine(UserApplicationData,"Client Components\\Configuration\\Cache");
            }
        }

        public static string LocalUserConfiguration
        {
            get
            {
                return Path.Combine(UserApplicationData, "Client Components\\Configuration");
            }
        }

        /// <summary>
        /// A public field that is not readonly, like UserApplicationData, so callers can move the
        /// whole machine-wide tree, including ClientConfiguration and ServerData, at run time.
        /// </summary>
        public static string CommonApplicationData = Path.Combine(
                                                Environment.GetFolderPath(
                                                    Environment.SpecialFolder.CommonApplicationData),
                                                    "Garrirel\\Integration\\");



        public static string ServerData
        {
            get
            {
                return Path.Combine(CommonApplicationData, "Central Services\\Configuration");
            }
        }

        /// <summary>
        /// Message Log
        /// </summary>
        public static string LogFile
        {
            get
            {
                return Path.Combine(UserApplicationData, "Log.xml");
            }
        }

        public static string LocalProviders
        {
            get
            {
                return Path.Combine(ClientConfiguration, "Services.xml");
            }
        }

        /// <summary>
        /// Local configuration
        /// </summary>
        public static string LocalConfiguration
        {
            get
            {
                
                return Path.Combine(ClientConfiguration, "Configuration.xml");
            }
        }


        public static string CentralServices
        {
            get
            {
                return Path.Combine(ClientConfiguration, "Central.xml");
            }
        }


        /// <summary>
        /// Providers Cache
        /// </summary>
        public static string GlobalProvidersCache
        {
            get
            {
                // Same file name as LocalProviders, but under the per-user cache folder rather
                // than the machine-wide configuration folder.
                return Path.Combine(ClientCache, "Services.xml");
            }
        }

        public static string GlobalConfigurationCache
        {
            get
            {
                return Path.Combine(ClientCache, "Configuration.xml");
            }
        }


        /// <summary>
        /// Last window states
        /// </summary>
        public static string WindowStates
        {
            get
            {
                // With the initial ProductName this gives UserApplicationData plus Client
                // Components\Configuration\DefaultProduct\WindowState.xml; a rooted ProductName
                // would replace the whole prefix, since Path.Combine keeps only a rooted second
                // argument.
                return Path.Combine(LocalUserConfiguration,Path.Combine(ProductName, "WindowState.xml"));
            }
        }
    }
}
