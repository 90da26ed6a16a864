/*
 * Abstract base for a provider named "application" that may wrap another provider; it ignores any
 * request to store provider services, and disposing it also disposes the provider it wraps.
 */
using System;

using Garrirel.Integration.Common.Messages;

using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Core {

    public abstract class ApplicationConfigurationProvider : ConfigurationProvider {

        public ApplicationConfigurationProvider() : base() {
            _name = "application";
        }

        /// <summary>
        /// This constructor leaves _name unset, so Name returns null unless a subclass sets it.
        /// </summary>
        public ApplicationConfigurationProvider(ConfigurationProvider wrappedConfigurationProvider) : base(wrappedConfigurationProvider) {
        }

		protected override void _setProviderServices(ProviderServicesMessage providerServices) {
            // Don't do anything, Configurations created with this provider type allow no changes to
            // wrapped services. 
		}

		/// <summary>
		/// The _disposing flag makes repeat calls, including the one from the finalizer, do
		/// nothing.
		/// </summary>
		public override void Dispose() {
			if (!_disposing) {
				_disposing = true;
				GC.SuppressFinalize(this);
				if (_wrappedConfigurationProvider != null) _wrappedConfigurationProvider.Dispose();
			}
		}

		~ApplicationConfigurationProvider() {
            Dispose();
		}

    }

}
