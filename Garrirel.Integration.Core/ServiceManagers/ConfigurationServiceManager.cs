/*
 * Gives access to the configuration provider held by IntegrationManager.Instance. It shows the
 * options dialog over that provider, swaps or reads the provider, and looks up synchronisation
 * behaviour. SetConfigurationProviderAndWrap places the current provider under the new one before
 * installing it. The obsolete SetConfigurationProvider replaces the current provider outright.
 * Every read goes through GetConfigurationProvider, so it reflects whichever provider was set
 * last.
 */
using System;
using System.Windows.Forms;
using Garrirel.Integration.Client.UI;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Localization;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.ServiceManagers;

namespace Garrirel.Integration.Core.ServiceManagers
{
    /// <summary>
    /// Configuration Service Manager class
    /// </summary>
    public sealed class ConfigurationServiceManager : IConfigurationServiceManager
    {
        #region Keep visibility to Integration Core Light

        /// <summary>
        /// The constructor is internal, so only this assembly can create instances; the class has
        /// no fields.
        /// </summary>
        internal ConfigurationServiceManager() { }

        #endregion


        #region Public Methods

        /// <summary></summary>
        public void ShowOptions()
        {
            // Passes no owner window and no callback.
            ShowOptions(null, null);
        }

        /// <summary></summary>
        /// <param name="owner"></param>
        public void ShowOptions(IWin32Window owner)
        {
            // Passes no callback.
            ShowOptions(owner, null);
        }

        /// <summary></summary>
        /// <param name="owner"></param>
        /// <param name="callback"></param>
        public void ShowOptions(IWin32Window owner, FormHandler callback)
        {
            // The dialog needs the concrete ConfigurationProvider; a current provider of any other
            // ConfigurationProviderBase type makes this cast throw InvalidCastException.
            using (OptionsDialog options = new OptionsDialog(
                IntegrationManager.Instance, (ConfigurationProvider)GetConfigurationProvider())) 
            {
                options.UserContextProvider = IntegrationManager.Instance.GetUserContextProvider();
                options.Icon = IntegrationManager.Instance.GetUserContextProvider().ProductIcon;
                // The callback receives the dialog before it is shown, so it can change the form
                // first. The dialog is disposed once it closes.
                if (callback != null) callback(options);
                options.ShowDialog(owner);
            }
        }

        /// <summary>Use SetConfigurationProviderAndWrap instead to maintain the configuration stack.</summary>
        /// <param name="configurationProvider"></param>
        [Obsolete("Use SetConfigurationProviderAndWrap instead to maintain the configuration stack.")]
        public void SetConfigurationProvider(ConfigurationProviderBase configurationProvider)
        {
            // A null provider is logged and thrown as a NullReferenceException before the manager
            // is touched.
            if (configurationProvider == null)
            {
                NullReferenceException ex = new NullReferenceException("Parameter configurationProvider cannot be null");
                Log.Exception(this, "SetConfigurationProvider", EventType.Error, "Attempting to set a null configuration provider", ex);
                throw ex;
            }

            // The previous provider is dropped here, not kept as a wrapped provider.
            IntegrationManager.Instance.SetConfigurationProvider(configurationProvider);
        }

        /// <summary></summary>
        /// <param name="configurationProvider"></param>
        public void SetConfigurationProviderAndWrap(ConfigurationProviderBase configurationProvider)
        {
            if (configurationProvider == null)
            {
                NullReferenceException ex = new NullReferenceException("Parameter configurationProvider cannot be null");
                Log.Exception(this, "SetConfigurationProviderAndWrap", EventType.Error, "Attempting to set a null configuration provider", ex);
                throw ex;
            }

            // The current provider must be read before the new one is set; the other order would
            // make the new provider wrap itself.
            configurationProvider.WrappedConfigurationProvider = IntegrationManager.Instance.GetConfigurationProvider();
            IntegrationManager.Instance.SetConfigurationProvider(configurationProvider);
        }

        /// <summary></summary>
        /// <returns></returns>
        public ConfigurationProviderBase GetConfigurationProvider()
        {
            // May return null; SynchronizationBehaviour checks for that.
            return IntegrationManager.Instance.GetConfigurationProvider();
        }

        /// <summary></summary>
        /// <param name="synchronizationEvent"></param>
        /// <returns></returns>
        public SynchronizationBehaviour SynchronizationBehaviour(SynchronizationType synchronizationEvent)
        {
            // If the configuration, the synchronisation section or the requested event is missing,
            // a warning is logged and Prompt is returned. Callers therefore always receive a
            // behaviour.
            if (GetConfigurationProvider() != null && GetConfigurationProvider().GetSystemConfiguration() != null)
            {
                // Each step down to the event entry is checked for null, since any level may be
                // missing from the configuration.
                SystemConfigurationBase config = GetConfigurationProvider().GetSystemConfiguration();
                if (config.Synchronization != null && config.Synchronization.Behaviour != null && 
                    config.Synchronization.Behaviour.SynchronizationEvents != null && config.Synchronization.Behaviour.SynchronizationEvents[synchronizationEvent] != null)
                {
                    return config.Synchronization.Behaviour.SynchronizationEvents[synchronizationEvent].SynchronizationBehaviour;
                }
            }

            // Passes a null exception, cast so that the matching Log.Exception overload is chosen.
            Log.Exception(this, "SynchronizationBehaviour", EventType.Warning, "Synchronization Behaviour not defined or configuration not available", (Exception)null);
            return Garrirel.Integration.Framework.SynchronizationBehaviour.Prompt;
        }

        /// <summary></summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Configuration Service Manager";
        }


        #endregion

    }
}
