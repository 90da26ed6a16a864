/*
 * Abstract message for accounts-data requests: subclasses supply the entity, a single period or a
 * start and end range, the accounts data itself, group roundings and a count of prior periods. All
 * are marked XmlIgnore, so the XML serializer skips them as declared here.
 */
using System.Xml.Serialization;

using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.AccountingData.Interfaces;

namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Class for transporting Accounts data.
    /// </summary>
    public abstract class AccountsDataMessageBase : MessageBase
    {
        #region Abstract members

        [XmlIgnore]
        abstract public string EntityId { get; set; }

        [XmlIgnore]
        abstract public EntityType EntityType { get; set; }

        [XmlIgnore]
        abstract public IAccountsDataPeriod Period { get; set; }

        [XmlIgnore]
        abstract public IAccountsDataPeriod StartRange { get; set; }

        [XmlIgnore]
        abstract public IAccountsDataPeriod EndRange { get; set; }

        [XmlIgnore]
        abstract public IAccountsData AccountsData { get; set; }

        [XmlIgnore]
        abstract public GroupRounding[] GroupRoundings { get; set; }

        [XmlIgnore]
        abstract public int PriorPeriods { get; set; }

        #endregion
    }
}
