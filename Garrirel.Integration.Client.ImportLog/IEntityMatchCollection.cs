/*
 * Declares a collection of importing/local entity pairs. EntityMatchCollection implements it and
 * adds a typed indexer.
 */
using System.Xml.Serialization;
using System.Collections;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	/// <summary>
	/// A collection of IEntityMatch objects.
	/// </summary>
	public interface IEntityMatchCollection : ICollection
	{
		#region Public Methods

		int Add( IEntityMatch match );
		
		void Remove( IEntityMatch match );

		#endregion

		#region Public Properties

		/// <summary>
		/// XmlIgnore keeps this interface-typed indexer out of XML serialization.
		/// </summary>
		[XmlIgnore]
		IEntityMatch this[ int index ] { get; set; }

		#endregion
	}	
}
