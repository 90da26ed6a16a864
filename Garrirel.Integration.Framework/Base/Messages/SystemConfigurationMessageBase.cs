/*
 * Abstract system configuration message holding synchronization and general settings, both
 * excluded from XML serialization by XmlIgnore.
 */
using System.Xml.Serialization;
namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Message class for the system configuration.
    /// </summary>
    public abstract class SystemConfigurationMessageBase : MessageBase
    {
        #region Abstract Members
        [XmlIgnore]
        public abstract SynchronizationConfigurationBase Synchronization { get; set; }
        [XmlIgnore]
        public abstract GeneralConfigurationBase General { get; set; }
        #endregion
    }
}
