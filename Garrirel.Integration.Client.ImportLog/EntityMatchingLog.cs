/*
 * Keeps a list of matching sessions in CollectionBase's inner ArrayList. It hides the
 * IMatchingSession indexer from XML serialization and offers a public MatchingSession indexer
 * alongside it.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	[Serializable]
	public class EntityMatchingLog : CollectionBase, IEntityMatchingLog
	{
		public EntityMatchingLog()
		{
		}

		public int Add( IMatchingSession session )
		{
			return InnerList.Add( session );
		}

		public void Remove( IMatchingSession session )
		{
			InnerList.Remove( session );
		}

		[XmlIgnore]
		IMatchingSession IEntityMatchingLog.this[ int index ]
		{
			get
			{
				return InnerList[index] as IMatchingSession;
			}
			set
			{
				InnerList[index] = value;
			}
		}

		public MatchingSession this[ int index ]
		{
			get
			{
				// The as cast returns null for a session added through Add that is not a
				// MatchingSession.
				return InnerList[index] as MatchingSession;
			}
			set
			{
				InnerList[index] = value;
			}
		}

		#region ICollection Members

		private bool IsSynchronized
		{
			get
			{
				return InnerList.IsSynchronized;
			}
		}

		/// <summary>
		/// CopyTo and SyncRoot act on the same inner list as Add and Remove, so they cover exactly
		/// the stored sessions.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return InnerList.SyncRoot;
			}
		}

		#endregion
	}
}
