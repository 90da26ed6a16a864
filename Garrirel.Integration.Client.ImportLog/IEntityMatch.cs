using System.Xml.Serialization;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	/// <summary>
	/// A pair of matched entities, the importing entity is the entity to be imported into the system,
	/// probably in the form of a DomainEntity object. The local entity is an entity circulating 
	/// inside the system. Often the two entities are different descriptions of the same data, with
	/// differeing values, and may reasonably be expected to have a different ID.
	/// </summary>
	public interface IEntityMatch
	{
		#region Public Properties

		/// <summary>
		/// The entity which has not yet been imported, usually represented as a DomainEntity object.
		/// </summary>
		[XmlIgnore]
		IEntity ImportingEntity { get; set; }
		
		/// <summary>
		/// The entity which is circulating inside the current system which seems to be a match 
		/// for the ImportingEntity, usually represented as a DomainEntity object.
		/// </summary>
		[XmlIgnore]
		IEntity LocalEntity { get; set; }		

		#endregion
	}	
}
