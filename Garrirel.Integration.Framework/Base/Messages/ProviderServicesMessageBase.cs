using System.Xml.Serialization;
using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Message class for the servce provider info message sent from a service to a client.
    /// </summary>
    public abstract class ProviderServicesMessageBase : MessageBase
    {
        #region Abstract members

        /// <summary>
        /// Excluded from XML serialization. It travels only through the inherited Properties bag.
        /// </summary>
        [XmlIgnore]
        public abstract ProviderServiceListBase Providers { get; set; }

        #endregion
    }
}
