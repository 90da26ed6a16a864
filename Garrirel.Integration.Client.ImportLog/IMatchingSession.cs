/*
 * Declares one matching session: its start time, the user who ran it, and the entity matches
 * found, held as a concrete EntityMatchCollection.
 */
using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	public interface IMatchingSession
	{
		#region Public Properties

		DateTime StartDate
		{
			get;
			set;
		}

		string CurrentUser
		{
			get;
			set;
		}

		EntityMatchCollection EntityMatches
		{
			get;
			set;
		}

		#endregion
	}
}
