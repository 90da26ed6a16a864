/*
 * Extends a metadata item with the state of one change: its new date, data and usage change
 * states, success state, reason and resolution. These are plain get/set fields that ChangeList
 * reads to filter and report changes.
 */
using System;
using Garrirel.Integration.Common.Xps.DomainModel;

using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Functions;

namespace Garrirel.Integration.Common.Metadata
{
	public sealed class ChangeListItem: MetadataItem, IChangeListItem
	{
		/// <summary>
		/// DateTime.MinValue is the default and also what ChangeList passes when no date is given.
		/// </summary>
		private DateTime    _NewDate                = DateTime.MinValue;
		private SuccessState _SuccessState;
		private DataChangedState _DataChangedState;
		private UsageChangedState _UsageChangedState;
		private string _Reason;
		private EntityResolution _resolution;

		public ChangeListItem()
		{
		}

		public ChangeListItem( IMetadataItem item ) : base( item )
		{
		}

		public DateTime NewDate
		{
			get { return _NewDate; }
			set { _NewDate = value; }
		}

		public string Reason
		{
			get {return _Reason;}
			set {_Reason = value;}
		}

		public DataChangedState DataChange
		{
			get { return _DataChangedState; }
			set { _DataChangedState = value; }
		}


		public UsageChangedState UsageChange
		{
			get {return _UsageChangedState;}
			set {_UsageChangedState = value;}
		}
	
		public SuccessState Succeeded
		{
			get {return _SuccessState;}
			set {_SuccessState = value;}
		}
	
		public EntityResolution Resolution
		{
			get {return _resolution;}
			set {_resolution = value;}
		}

		public override string ToString()
		{
			// Reads RemoteContext and the dates without checks, so RemoteContext must be non-null;
			// the dates use the current culture's short date and time formats.
			return Strings.Append( new string [] 
			{
				base.ToString(),
				", ", LocalId, 
				", ", EntityType.ToString(), " ", EntityId, 
				", ", RemoteContext.ToString(), 
				", ", IsShared.ToString(),
				", ", LastModified.ToShortDateString(), " ", LastModified.ToShortTimeString(),
				", ", LastKnown.ToShortDateString(), " ", LastKnown.ToShortTimeString(),
				", ", Usage
			});
		}

		
		public static void AssertValid(IChangeListItem item, string paramName )
		{
		}
	}
}
