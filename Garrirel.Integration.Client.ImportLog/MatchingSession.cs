/*
 * Holds one matching session as a plain serializable object: its start date, the user, and the
 * EntityMatchCollection of importing/local pairs found during it.
 */
using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	[Serializable]
	public sealed class MatchingSession : IMatchingSession
	{
		#region Member Variables

		private DateTime				_startDate;
		private string					_currentUser;
		/// <summary>
		/// The collection is created with the session, so EntityMatches is never null unless a
		/// caller assigns null through the setter.
		/// </summary>
		private EntityMatchCollection   _entityMatches = new EntityMatchCollection();

		#endregion

		#region Public Properties

		public DateTime StartDate
		{
			get
			{
				return _startDate;
			}
			set
			{
				_startDate = value;
			}
		}

		public string CurrentUser
		{
			get
			{
				return _currentUser;
			}
			set
			{
				_currentUser = value;
			}
		}

		public EntityMatchCollection EntityMatches
		{
			get
			{
				return _entityMatches;
			}
			set
			{
				_entityMatches = value;
			}
		}

		#endregion
	}
}
