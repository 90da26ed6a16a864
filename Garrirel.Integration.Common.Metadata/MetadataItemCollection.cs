/*
 * Keeps metadata items in a list and looks them up by entity type and id with a linear scan; Add
 * keeps no two items equal by the items' Equals.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common.Metadata
{
	public sealed class MetadataItemCollection : CollectionBase, IMetadataItemCollection
	{
		#region Collection

		public MetadataItemCollection()
		{
		}

		/// <summary>
		/// An equal item is removed and the new one is appended, so a replaced item moves to the
		/// end of the list.
		/// </summary>
		new public void Add(IMetadataItem item)
		{
			// Replace if item exists
			foreach (IMetadataItem current in this)
			{
                if (current.Equals(item))
				{
					this.List.Remove(current);
					break;
				}
			}

			// Add item
			this.List.Add(item);
		}

		#endregion

		#region IMetadataItemCollection Members
		
		[XmlIgnore]
		new public Int32 Count
		{
			get { return base.Count; }
		}
		new public MetadataItem this[Int32 index]
		{
			get { return (MetadataItem) this.List[index]; }
		}
		public IMetadataItem this[IEntityIdentifier id]
		{
			get { return this[id.EntityType, id.EntityId]; }
		}
        
        public IMetadataItem this[Xps.DomainModel.DomainEntityType type, String id]
		{
			get
			{
                // Returns the first item with this type and id. Items that differ only in
                // relationship or remote context share type and id, so the later ones cannot be
                // reached through this lookup.
                foreach (IMetadataItem current in this)
				{
					if (current.EntityType == type && current.EntityId == id)
					{
						return current;
					}
				}

				return null;
			}
		}

        public IMetadataItem Find(Xps.DomainModel.DomainEntityType type, String id)
		{
			return this[type, id];
		}

		#endregion
	}
}
