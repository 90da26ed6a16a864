/*
 * Holds the metadata for one subject entity: a service provider name, a last-known-state
 * identifier, the subject item, its related items and the significant relationships those items
 * point at. Typed properties expose the same fields as the IMetadata members, with the interface
 * ones hidden from XML, and Serialize, Deserialize and CreateFromXml round-trip the object through
 * XML. Lookups check the subject item before the related items. Invalid values are logged rather
 * than rejected, both in the setters and in the DEBUG-only AssertValid.
 */
using System;
using System.Diagnostics;

using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Functions;

namespace Garrirel.Integration.Common.Metadata
{
    public sealed class Metadata : IMetadata
    {
        private string m_ServiceProvider;
        private bool m_IsSubject;
        private string m_LastKnownStateIdentifier;
        /// <summary>
        /// Subject item, items and relationships start as empty objects, so a new Metadata returns
        /// none of them as null unless SubjectItem is later set to null.
        /// </summary>
        private IMetadataItem m_SubjectItem = new MetadataItem();
        private IMetadataItemCollection m_Items = new MetadataItemCollection();
        private IMetadataRelationshipCollection m_Relationships = new MetadataRelationshipCollection();

        public Metadata()
        {
        }

        public string ServiceProvider
        {
            get
            {
                return m_ServiceProvider;
            }
            set
            {
                // A null or empty name is logged as Critical but still stored; nothing is thrown.
                if (value == null || value.Length == 0)
                {
                    string message = "value is null or empty";
                    Log.Exception(this, "", EventType.Critical, message);
                }
                m_ServiceProvider = value;
            }
        }



        [System.Xml.Serialization.XmlIgnore()]
        public bool IsSubject
        {
            get
            {
                return m_IsSubject;
            }
            set
            {
                m_IsSubject = value;
            }
        }


        public string LastKnownStateIdentifier
        {
            get
            {
                return m_LastKnownStateIdentifier;
            }
            set
            {
                m_LastKnownStateIdentifier = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        IMetadataItem IMetadata.SubjectItem
        {
            get
            {
                return m_SubjectItem;
            }
            set
            {
                // Null is logged but still stored; ToString and GetMetadataItem then need a
                // non-null subject item.
                if (value == null)
                {
                    Log.Exception(this, "IMetadata.SubjectItem", EventType.Critical, "SubjectItem should not be set to null");
                }
                m_SubjectItem = value;
            }
        }


        public MetadataItem SubjectItem
        {
            get
            {
                return (MetadataItem)m_SubjectItem;
            }
            set
            {
                if (value == null)
                {
                    Log.Exception(this, "SubjectItem", EventType.Critical, "SubjectItem should not be set to null");
                }
                m_SubjectItem = value;
            }
        }


        [System.Xml.Serialization.XmlIgnore()]
        IMetadataItemCollection IMetadata.Items
        {
            get
            {
                return m_Items;
            }
        }


        /// <summary>
        /// Getter-only, so the collection instance stays the same for the object's life;
        /// CreateFromXml refills it in place.
        /// </summary>
        [System.Xml.Serialization.XmlArray()]
        public MetadataItemCollection Items
        {
            get
            {
                return (MetadataItemCollection)m_Items;
            }
        }


        [System.Xml.Serialization.XmlIgnore()]
        public IMetadataItemCollection AllItems
        {
            get
            {
                // Builds a new collection on each call, with the subject item first and then the
                // items in order; adding to or removing from it leaves this Metadata unchanged.
                IMetadataItemCollection allItems = new MetadataItemCollection();

                allItems.Add(m_SubjectItem);

                foreach (IMetadataItem item in m_Items)
                {
                    allItems.Add(item);
                }

                return allItems;
            }
        }


        [System.Xml.Serialization.XmlIgnore()]
        IMetadataRelationshipCollection IMetadata.SignificantRelationships
        {
            get
            {
                return m_Relationships;
            }
        }

        [System.Xml.Serialization.XmlArray()]
        public MetadataRelationshipCollection SignificantRelationships
        {
            get
            {
                return (MetadataRelationshipCollection)m_Relationships;
            }
        }


        public IMetadataItem[] GetMetadataItems(IMetadataRelationship metadataRelationship)
        {
            if (metadataRelationship == null)
            {
                throw new ArgumentNullException("metadataRelationship");
            }

            System.Collections.ArrayList matchedItems = new System.Collections.ArrayList();

            // Only the related items are searched, not the subject item; an item matches when its
            // relationship type and remote entity type and id equal the relationship's. No match
            // gives an empty array.
            foreach (IMetadataItem item in this.m_Items)
            {
                if ((item.RelationshipType == metadataRelationship.RelationshipType) &&
                    (item.RemoteContext.EntityType == metadataRelationship.EntityType) &&
                    (item.RemoteContext.EntityId == metadataRelationship.EntityId))
                {
                    matchedItems.Add(item);
                }
            }

            return (IMetadataItem[])matchedItems.ToArray(typeof(IMetadataItem));
        }


        public IMetadataItem GetMetadataItem(IEntityIdentifier id)
        {
            // A null id throws NullReferenceException here, before any lookup.
            return this.GetMetadataItem(id.EntityType, id.EntityId);
        }

        public IMetadataItem GetMetadataItem(DomainEntityType entityType, string entityId)
        {
            // The subject item wins when it has the same type and id as a related item; otherwise
            // the lookup goes to the collection's indexer.
            if ((this.SubjectItem.EntityType == entityType) && (this.SubjectItem.EntityId == entityId))
            {
                return this.SubjectItem;
            }
            else
            {
                return this.Items[entityType, entityId];
            }
        }

        public IMetadataItem GetMetadataItem(IMetadataItem metadataitem)
        {
            // Compares with the argument's Equals over AllItems, so the subject item is checked
            // first; the stored instance is returned, not the argument, or null when none equals
            // it.
            foreach (IMetadataItem item in this.AllItems)
            {
                if (metadataitem.Equals(item))
                {
                    return item;
                }
            }

            return null;
        }




        /// <summary>
        /// Calls compile only in DEBUG builds. Each problem is logged and checking goes on, so one
        /// call can report several; only a null metadata stops early.
        /// </summary>
        [Conditional("DEBUG")]
        public static void AssertValid(IMetadata metadata, string paramName)
        {
            if (metadata == null)
            {
                string message = string.Format("{0} is null", paramName);
                Log.Exception(null, "", EventType.Critical, message);
                return;
            }

            if ((metadata.ServiceProvider == null) || (metadata.ServiceProvider.Length == 0))
            {
                string message = string.Format("{0}.ServiceProvider is null or zero-length", paramName);
                Log.Exception(null, "", EventType.Critical, message);
            }

            // check the subject item...
            if (metadata.SubjectItem == null)
            {
                string message = string.Format("{0}.SubjectItem is null", paramName);
                Log.Exception(null, "", EventType.Critical, message);
            }
            else
            {
                if (metadata.SubjectItem.IsShared == true)
                {
                    string message = string.Format("{0}.SubjectItem.IsShared is true; must be false for the subject item", paramName);
                    Log.Exception(null, "", EventType.Error, message);
                }
                // DateTime.MinValue is treated as unset.
                if (metadata.SubjectItem.LastKnown == DateTime.MinValue)
                {
                    string message = string.Format("{0}.SubjectItem.LastKnown has not been set", paramName);
                    Log.Exception(null, "", EventType.Error, message);
                }
                if (metadata.SubjectItem.LastModified == DateTime.MinValue)
                {
                    string message = string.Format("{0}.SubjectItem.LastModified has not been set", paramName);
                    Log.Exception(null, "", EventType.Error, message);
                }
                // LastKnown must not be earlier than LastModified; equal times pass.
                if (metadata.SubjectItem.LastKnown < metadata.SubjectItem.LastModified)
                {
                    string message = string.Format("{0}.SubjectItem.LastKnown < LastModified", paramName);
                    Log.Exception(null, "", EventType.Error, message);
                }
                if ((metadata.SubjectItem.Usage == null) || (metadata.SubjectItem.Usage.Length == 0))
                {
                    string message = string.Format("{0}.SubjectItem.Usage is null or zero-length", paramName);
                    Log.Exception(null, "", EventType.Critical, message);
                }
            }

            // check the significant relationships for each subitem...
            if (metadata.SignificantRelationships == null)
            {
                string message = string.Format("{0}.SignificantRelationships is null", paramName);
                Log.Exception(null, "", EventType.Critical, message);
            }

            IMetadataItem item;
            // Each related item needs a significant relationship with the same remote entity type
            // and id and the same relationship type, the key GetMetadataItems also uses. For
            // example, an item pointing at remote id 42 with relationship type R needs a
            // relationship for id 42 and type R, or an error naming the item is logged.
            for (int ii = 0; ii < metadata.Items.Count; ii++)
            {
                item = (IMetadataItem)metadata.Items[ii];

                bool foundRelationship = false;

                foreach (IMetadataRelationship relationship in metadata.SignificantRelationships)
                {
                    if ((relationship.EntityType == item.RemoteContext.EntityType) && (relationship.EntityId == item.RemoteContext.EntityId) && (relationship.RelationshipType == item.RelationshipType))
                    {
                        foundRelationship = true;
                        break;
                    }
                }

                if (foundRelationship == false)
                {
                    string message = string.Format("{0}.Items[EntityType={1},EntityId={2},RelationshipType={3}] does not have a corresponding IMetadataRelationship in metadata.SignificantRelationships", paramName, item.EntityType, item.EntityId, item.RelationshipType);
                    Log.Exception(null, "", EventType.Error, message);
                }
            }
        }

        public string Serialize()
        {
            return Garrirel.Integration.Framework.Functions.Serialization.Serialize(this);
        }

        public static IMetadata Deserialize(string serializedXml)
        {
            // The result is a Metadata returned as IMetadata; CreateFromXml uses it to refill an
            // existing instance.
            return (Metadata)Garrirel.Integration.Framework.Functions.Serialization.Deserialize(typeof(Metadata), serializedXml);
        }

        public void CreateFromXml(string xml)
        {
            // Copies into this instance instead of replacing it, so references to this object and
            // to its Items and SignificantRelationships collections stay valid.
            IMetadata metadata = Metadata.Deserialize(xml);

            // ServiceProvider goes through its setter, so an empty value from the XML is logged,
            // as is a null subject item assigned through the interface below.
            this.ServiceProvider = metadata.ServiceProvider;
            this.LastKnownStateIdentifier = metadata.LastKnownStateIdentifier;
            this.IsSubject = metadata.IsSubject;

            ((IMetadata)this).SubjectItem = metadata.SubjectItem;

            // Clearing before copying makes the result hold exactly the deserialized items, not a
            // merge with the old ones.
            this.Items.Clear();
            foreach (IMetadataItem item in metadata.Items)
            {
                this.Items.Add(item);
            }

            this.SignificantRelationships.Clear();
            foreach (IMetadataRelationship relationship in metadata.SignificantRelationships)
            {
                this.SignificantRelationships.Add(relationship);
            }
        }


        public override string ToString()
        {
            return Strings.Append("Metadata: ", this.SubjectItem.ToString());
        }
    }
}
