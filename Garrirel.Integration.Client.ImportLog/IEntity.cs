/*
 * Contract for a lightweight entity record holding only its domain type, ID and last modification
 * time.
 */
using System;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	public interface IEntity
	{
		#region Public Properties

		DomainEntityType EntityType { get; set; }

		string EntityID	{ get; set; }

		DateTime DateModified	{ get; set; }

		#endregion
	}
}
