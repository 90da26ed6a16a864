/*
 * Stores IEntityMatch pairs in the ArrayList that CollectionBase provides, and exposes them
 * through two indexers: one for the IEntityMatchCollection interface and one typed as EntityMatch
 * for callers and serialization.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	[Serializable]
	public class EntityMatchCollection : CollectionBase, IEntityMatchCollection
	{
		public EntityMatchCollection()
		{
		}

		public int Add( IEntityMatch match )
		{
			return InnerList.Add( match );
		}

		public void Remove( IEntityMatch match )
		{
			InnerList.Remove( match );
		}

		/// <summary>
		/// The interface indexer is an explicit implementation marked XmlIgnore, so only the typed
		/// EntityMatch indexer below is public.
		/// </summary>
		[XmlIgnore]
		IEntityMatch IEntityMatchCollection.this[ int index ]
		{
			get
			{
				return InnerList[index] as IEntityMatch;
			}
			set
			{
				InnerList[index] = value;
			}
		}

		public EntityMatch this[ int index ]
		{
			get
			{
				// Add accepts any IEntityMatch, so this as cast returns null for a stored pair
				// that is not an EntityMatch.
				return InnerList[index] as EntityMatch;
			}
			set
			{
				InnerList[index] = value;
			}
		}

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return InnerList.IsSynchronized;
			}
		}

		public void CopyTo(Array array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		object ICollection.SyncRoot
		{
			get
			{
				return InnerList.SyncRoot;
			}
		}

		#endregion
	}
}
