/*
 * Read view of an accounts-data request. Result, identity and timestamps are get-only, while
 * period, start and end range, accounts data and roundings can be set. The string indexer reaches
 * any other named value.
 */
using System;

using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.AccountingData.Interfaces;

namespace Garrirel.Integration.Framework.Interfaces
{
    public interface IEntityAccountsData
    {
        MessageResult Result { get;}
        string ResultDetails { get;}

        EntityType EntityType { get;}
        string EntityId { get;}
        string ServiceProviderId { get;}
        DateTime ClientTimeStamp { get;}
        DateTime ServerTimeStamp { get;}

        IAccountsDataPeriod Period { get; set; }
        IAccountsData AccountsData { get; set; }
        GroupRounding[] GroupRoundings { get; set; }

		object this[string key] { get; set; }

        IAccountsDataPeriod StartRange { get; set; }
        IAccountsDataPeriod EndRange { get; set; }
    }
}
