/*
 * Pairs a group name with a rounding amount as a simple mutable value holder with no other state.
 */
using System;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Summary description for GroupRounding.
	/// </summary>
	public class GroupRounding
	{
		#region Members

		private Decimal _rounding;
		private string _groupName;

		#endregion

		#region Properties

		#region Rounding

		public Decimal Rounding
		{
			get
			{
				return this._rounding;
			}
			set
			{
				this._rounding = value;
			}
		}

		#endregion

		#region GroupName

		public string GroupName
		{
			get
			{
				return this._groupName;
			}
			set
			{
				this._groupName = value;
			}
		}

		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// default constructor
		/// </summary>
		public GroupRounding()
		{
			// Without arguments the holder reads as group (none) with a rounding of 1.0.
			this._groupName = "(none)";
			this._rounding = 1.0M;
		}

		/// <summary>
		/// conversion constructor
		/// </summary>
		public GroupRounding(string groupName, Decimal rounding)
		{
			// Both values are stored as given; neither is checked.
			this._groupName = groupName;
			this._rounding = rounding;
		}

		#endregion
	}
}
