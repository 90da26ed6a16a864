using System;
using System.Collections;
using System.Xml.Serialization;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Common.Metadata;

namespace Garrirel.Integration.Common.Messages
{
    /// <summary>
    /// Implementation of the entity synch message.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = IntegrationMessage.MESSAGE_NAMESPACE)]
    public class EntitySynchronizationMessage : EntitySynchronizationMessageBase
    {
        #region Properties

        /// <summary>
        /// The entity we're verifying.
        /// </summary>
        [XmlIgnore()]
        public override CommonEntityBrokerMessageBase SubjectEntity
        {
            get
            {
                // Each property keeps its value in the base message under its own name. A missing
                // entry is replaced by an empty default, and that default is stored, so callers
                // get an object rather than null and edits made to it stay in the message.
                object value = Get("SubjectEntity");
                if (value == null)
                {
                    value = new CommonEntityBrokerMessage();
                    Set("SubjectEntity", value);
                }
                return (CommonEntityBrokerMessageBase)value;
            }
            set
            {
                Set("SubjectEntity", value);
            }
        }
        /// <summary>
        /// The metadata that came from the provider.
        /// </summary>
        [XmlIgnore()]
        public override IMetadataBundle MetadataBundle
        {
            get
            {
                object value = Get("MetadataBundle");
                if (value == null)
                {
                    value = new MetadataBundle();
                    Set("MetadataBundle", value);
                }
                return (IMetadataBundle)value;
            }
            set
            {
                Set("MetadataBundle", value);
            }
        }

        /// <summary>
        /// A representation of the changes made to the entity.
        /// </summary>
        [XmlIgnore()]
        public override IChangeList ChangeList
        {
            get
            {
                object value = Get("ChangeList");
                if (value == null)
                {
                    value = new ChangeList();
                    Set("ChangeList", value);
                }
                return (IChangeList)value;
            }
            set
            {
                Set("ChangeList", value);
            }
        }

        /// <summary>
        /// Foreign entities possibly matching the subject entity.
        /// </summary>
        [XmlIgnore()]
        public override MatchedEntities MatchedEntities
        {
            get
            {
                object value = Get("MatchedEntities");
                if (value == null)
                {
                    value = new MatchedEntities();
                    Set("MatchedEntities", value);
                }
                return (MatchedEntities)value;
            }
            set
            {
                Set("MatchedEntities", value);
            }
        }

        /// <summary>
        /// Additional entities from the provider. Used for extra info from provider.
        /// </summary>
        [XmlIgnore()]
        public override CommonEntityBrokerMessageBase[] AdditionalEntities
        {
            get
            {
                object value = Get("AdditionalEntities");
                if (value == null)
                {
                    // The default is an empty array rather than null. Array covariance lets this
                    // CommonEntityBrokerMessage[] be returned as CommonEntityBrokerMessageBase[].
                    value = new CommonEntityBrokerMessage[0];
                    Set("AdditionalEntities", value);
                }
                return (CommonEntityBrokerMessageBase[])value;
            }
            set
            {
                // Only an array whose runtime type is exactly CommonEntityBrokerMessageBase[] is
                // copied into a CommonEntityBrokerMessage[]; an array of the derived type is
                // stored as given. The value must not be null, and every element must be a
                // CommonEntityBrokerMessage, or ToArray throws InvalidCastException.
                if (value.GetType() == typeof(CommonEntityBrokerMessageBase[]))
                {
                    ArrayList list = new ArrayList();
                    foreach (CommonEntityBrokerMessageBase additionalEntity in value)
                    {
                        list.Add(additionalEntity);
                    }
                    Set("AdditionalEntities", (CommonEntityBrokerMessage[])list.ToArray(typeof(CommonEntityBrokerMessage)));
                }
                else
                    Set("AdditionalEntities", value);
            }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Initilizes a new message.
        /// </summary>
        public EntitySynchronizationMessage() : base() { }

        /// <summary>
        /// Clone.
        /// </summary>
        public EntitySynchronizationMessage(EntitySynchronizationMessage message)
		{
			// Copies the source message's stored values into this message's own store, so a value
			// set or defaulted later on either message stays in that message.
			foreach (string key in message._values.Keys)
			{
				this._values[key] = message._values[key];
			}
			this._version = message._version;
		}

        /// <summary>
        /// Creates a sync message from an entity message.
        /// </summary>
		public EntitySynchronizationMessage(CommonEntityBrokerMessage message)
		{
			// Carries the entity message's result fields over, so the sync message reports the
			// same outcome as the message it wraps.
			SubjectEntity = message;
			Result = message.Result;
			ResultData = message.ResultData;
			ResultDetails = message.ResultDetails;
		}
		#endregion
	}
}
