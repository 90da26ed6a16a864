/*
 * Declares an indexed list of matching sessions with add and remove. EntityMatchingLog implements
 * it over an inner list.
 */
using System.Collections;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	public interface IEntityMatchingLog : ICollection
	{
		int Add( IMatchingSession session );
		
		void Remove( IMatchingSession session );

		IMatchingSession this[ int index ] { get; set; }
	}
}
