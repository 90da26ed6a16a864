/*
 * Read view of a tracker request. Result, identity and timestamps are get-only; task, template,
 * insertion point, tax year and tracker data are settable.
 */
using System;

using Garrirel.Integration.Common.TrackerData;

namespace Garrirel.Integration.Framework.Interfaces
{
    public interface IEntityTrackerData
    {
        MessageResult Result { get;}
        string ResultDetails { get;}

        EntityType EntityType { get;}
        string EntityId { get;}
        string ServiceProviderId { get;}
        DateTime ClientTimeStamp { get;}
        DateTime ServerTimeStamp { get;}

        string TaskID { get; set; }
        string TemplateID { get; set; }
        string InsertAfterTaskID { get; set; }
        int TaxYear { get; set; }

		object this[string key] { get; set; }

        TrackerData TrackerData { get; set; }
    }
}
