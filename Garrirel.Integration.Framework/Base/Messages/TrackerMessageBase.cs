/*
 * Abstract tracker message naming an entity, tax year, task, template and an insertion point for a
 * new task, plus the tracker data itself. All members are abstract and excluded from XML
 * serialization.
 */
using System.Xml.Serialization;

using Garrirel.Integration.Common.TrackerData;

namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Class for communicating Tracker data.
    /// </summary>
    public abstract class TrackerMessageBase : MessageBase
    {
        #region Abstract members

        [XmlIgnore]
        abstract public string EntityId { get; set; }

        [XmlIgnore]
        abstract public EntityType EntityType { get; set; }

        [XmlIgnore]
        abstract public int TaxYear { get; set; }

        [XmlIgnore]
        abstract public string TaskID { get; set; }

        [XmlIgnore]
        abstract public string InsertAfterTaskID { get; set; }

        [XmlIgnore]
        abstract public string TemplateID { get; set; }

        [XmlIgnore]
        abstract public TrackerData TrackerData { get; set; }

        #endregion
    }
}
