using System;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Base for provider-related classes
    /// </summary>
    public abstract class ProviderBase: ICloneable
    {
        protected string _targetApplicationDomain;
        protected string _instanceName;
        protected string _instanceIdentifier;
        protected IntegrationService _service;

        /// <summary>
        /// Target application domain for messages sent to the provider
        /// </summary>
        public virtual string TargetApplicationDomain
        {
            get { return _targetApplicationDomain; }
            set { _targetApplicationDomain = value; }
        }
        
        /// <summary>
        /// Instance name for the provider. Some integration services will support several instances of itself
        /// </summary>
        public virtual string InstanceName
        {
            get { return _instanceName; }
            set { _instanceName = value; }
        }

        /// <summary>
        /// Instance identifier for the provider. This identifier refers to message targets and as such, should
        /// be unique inside the application domain.
        /// </summary>
        public virtual string InstanceIdentifier
        {
            get { return _instanceIdentifier; }
            set { _instanceIdentifier = value; }
        }

        /// <summary>
        /// The integration service this provider can serve
        /// </summary>
        public virtual IntegrationService Service
        {
            get { return _service; }
            set { _service = value; }
        }
        protected ProviderBase()
        {
        }

        /// <summary>
        /// True if providers are equal, including service type, instance identifier, instance name and target application domain
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual bool Equals(ProviderBase provider)
        {
            // Service type is included in the comparison.
            return Equals(provider, false);
        }

        /// <summary>
        /// Checks equality, optionally ignoring service type
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public bool Equals(ProviderBase provider, bool ignoreService)
        {
            // provider must not be null. Strings compare ordinally, and all four fields must
            // match.
            if (_targetApplicationDomain != provider.TargetApplicationDomain) return false;
            if (InstanceIdentifier != provider.InstanceIdentifier) return false;
            if (InstanceName != provider.InstanceName) return false;
            if (!ignoreService)
            {
                if (Service != provider.Service) return false;
            }

            return true;
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Shallow copy. The fields are strings and the service value.
            return this.MemberwiseClone();
        }

    }
}
