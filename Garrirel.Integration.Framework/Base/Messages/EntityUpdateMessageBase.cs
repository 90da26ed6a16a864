/*
 * Message bases for entity update and uplift. EntityUpdateMessageBase carries one entity's
 * identity, DataSet, import log and id map, plus read-only domain views. EntityUpliftMessageBase
 * carries a table of entities to transfer and calls handler code back through two events, each fed
 * an EntityUpliftEventArguments that wraps an update message.
 */
using System;
using System.Data;
using System.Xml.Serialization;

using Garrirel.Integration.Client.ImportLog;
using Garrirel.Integration.Common.Metadata;
using Garrirel.Integration.Framework.Interfaces;

namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Abstract entity update message base.
    /// </summary>
    public abstract class EntityUpdateMessageBase : MessageBase, IEntityUpdateData
    {
        #region Abstract members

        [XmlIgnore]
        public abstract EntityType EntityType { get; set; }

        [XmlIgnore]
        public abstract string EntityId { get; set; }

        [XmlIgnore]
        public abstract DataSet XpsDataSet { get; set; }

        [XmlIgnore]
        public abstract ImportExceptionLog Log { get; set; }

        [XmlIgnore]
        public abstract EntityIDMap EntityIDMap { get; set; }

        [XmlIgnore]
        public abstract Garrirel.Integration.Common.Xps.DomainModel.IPracticeDomain PracticeDomain { get; }

        [XmlIgnore]
        public abstract Garrirel.Integration.Common.Xps.DomainModel.IDomainEntity SelectedEntity { get; }

        [XmlIgnore]
        public abstract Boolean Client { get; set; }

        #endregion
    }

    /// <summary>
    /// Handlers can read the wrapped message but not swap it, though they may change its contents.
    /// </summary>
    public class EntityUpliftEventArguments : EventArgs
    {
        private EntityUpdateMessageBase _message;

        public virtual EntityUpdateMessageBase EntityTransferData
        {
            get { return _message; }
        }

        public EntityUpliftEventArguments(EntityUpdateMessageBase message)
            : base()
        {
            _message = message;
        }
    }

    /// <summary>
    /// Abstract entity uplift message base.
    /// </summary>
    public abstract class EntityUpliftMessageBase : MessageBase, IEntityUpliftData
    {
        #region Abstract members

        [XmlIgnore]
        public abstract System.Data.DataTable EntityTransferList { get; set; }

        #endregion

        public event EntityUpliftEvent EntityDataRequired;
        public event EntityUpliftEvent EntityMapped;

        /// <summary>
        /// Invokes handlers directly and returns the same argument object, so the caller reads back
        /// what handlers put into its message. With no handler subscribed the event is null and the
        /// call throws NullReferenceException; Raise_EntityMapped behaves the same way.
        /// </summary>
        public EntityUpliftEventArguments Raise_EntityDataRequired(EntityUpliftEventArguments e)
        {
            EntityDataRequired(this, e);
            return e;
        }

        public EntityUpliftEventArguments Raise_EntityMapped(EntityUpliftEventArguments e)
        {
            EntityMapped(this, e);
            return e;
        }
    }
}
