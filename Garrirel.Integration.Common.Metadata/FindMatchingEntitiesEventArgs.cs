/*
 * Event arguments carrying a set of matched entities, which a handler can read or replace through
 * the settable property.
 */
using System;

namespace Garrirel.Integration.Common.Metadata
{
	public class FindMatchingEntitiesEventArgs: System.EventArgs, IFindMatchingEntitiesEventArgs
	{
		private IMatchedEntities _matchedEntities;

		public FindMatchingEntitiesEventArgs( IMatchedEntities matchedEntities) : base()
		{
			_matchedEntities = matchedEntities;
		}

		public IMatchedEntities MatchedEntities
		{
			get {return _matchedEntities;}
			set {_matchedEntities = value;}
		}
	}
}
