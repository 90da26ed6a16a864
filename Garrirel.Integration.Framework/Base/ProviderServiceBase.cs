using System;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Class that represents a integration service provider.
    /// An integration service provider provides one or more provider services.
    /// </summary>
    public abstract class ProviderServiceBase : ProviderBase, ICloneable
    {
        protected Transport _transport;
        protected string _location;
        protected SerializableDictionary _properties;

        /// <summary>
        /// The preferred transport mechanism
        /// </summary>
        public Transport Transport
        {
            get { return _transport; }
            set { _transport = value; }
        }

        /// <summary>
        /// Location of service provider
        /// </summary>
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// A dictionary of provider specific properties
        /// </summary>
        public SerializableDictionary Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        protected ProviderServiceBase() 
        {
            // Properties is non-null after construction.
            _properties = new SerializableDictionary();
        }

        /// <summary>
        /// Creates an integration service provider
        /// </summary>
        /// <param name="targetApplicationDomain"></param>
        /// <param name="instanceName"></param>
        /// <param name="instanceIdentifier"></param>
        /// <param name="service"></param>
        /// <param name="transport"></param>
        /// <param name="location"></param>
        protected ProviderServiceBase(string targetApplicationDomain, string instanceName, string instanceIdentifier, IntegrationService service, Transport transport, string location): this()
        {
            _transport = transport;
            _location = location;
            _targetApplicationDomain = targetApplicationDomain;
            _instanceIdentifier = instanceIdentifier;
            _instanceName = instanceName;
            _service = service;

            _properties = new SerializableDictionary();
        }

        /// <summary>
        /// Full equality: domain, identifier, name, service, location and transport. This is an
        /// overload, not an override, so a call through a ProviderBase reference uses
        /// ProviderBase.Equals and ignores location and transport.
        /// </summary>
        public bool Equals(ProviderServiceBase providerService)
        {
            if (!base.Equals(providerService, false)) return false;

            return Equals(providerService, false);
        }

        public bool Equals(ProviderServiceBase providerService, bool ignoreService)
        {
            if (!base.Equals(providerService, ignoreService)) return false;
            
            if (_location != providerService.Location) return false;
            if (_transport != providerService.Transport) return false;
            
            return true;
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the Properties dictionary with the original.
            return this.MemberwiseClone();
        }

    }
}
