/*
 * Stores EntityIDMapItem entries in a CollectionBase; the XmlInclude attribute tells XML
 * serialization about the item type.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common.Metadata
{
	[XmlInclude( typeof(EntityIDMapItem) )]
	[System.Serializable()]
	public class EntityIDMap : CollectionBase
	{
		public EntityIDMap()
		{}
		
		public virtual int Add( EntityIDMapItem entityIDMapItem)
		{
			// Adds straight to InnerList, skipping CollectionBase's validation and insert hooks,
			// and returns the new index.
			return InnerList.Add( entityIDMapItem );
		}

		public virtual void Remove( EntityIDMapItem entityIDMapItem)
		{
			if (Contains(entityIDMapItem))
				RemoveAt(IndexOf(entityIDMapItem));
		}

		public virtual bool Contains( EntityIDMapItem value)
		{
			// Uses Equals, which EntityIDMapItem does not override, so Contains, IndexOf and
			// Remove find only the same instance.
			foreach (object item in this.InnerList) 
			{
				if (((IEntityIDMapItem)item).Equals(value)) return true;
			}

			return false;
		}

		public virtual int IndexOf( EntityIDMapItem entityIDMapItem)
		{
			return InnerList.IndexOf( entityIDMapItem );
		}
		public virtual EntityIDMapItem this[int index]
		{
			get
			{
				return InnerList[index] as EntityIDMapItem;
			}
			set
			{
				InnerList[index] = value;
			}
		}
	}
}
