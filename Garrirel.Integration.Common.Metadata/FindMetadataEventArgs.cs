/*
 * Event arguments for a metadata lookup: entity type, id and caller data are fixed at
 * construction, while Metadata starts null and is the one field a handler can set to return a
 * result.
 */
using System;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Metadata
{
	public class FindMetadataEventArgs: EventArgs, IFindMetadataEventArgs
	{
		private readonly DomainEntityType   m_EntityType;
		private readonly string             m_EntityId;
		private readonly object             m_UserData;
		private string                      m_Metadata;

		public FindMetadataEventArgs( DomainEntityType type, string id, object userData ) : base()
		{
			m_EntityType    = type;
			m_EntityId      = id;
			m_UserData      = userData;
			m_Metadata      = null;
		}


		public DomainEntityType EntityType
		{
			get { return m_EntityType; }
		}


		public string EntityId
		{
			get { return m_EntityId; }
		}


		public object UserData
		{
			get { return m_UserData; }
		}
		

		public string Metadata
		{
			get { return m_Metadata; }
			set { m_Metadata = value; }
		}
	}
}
