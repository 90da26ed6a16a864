using System;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// An accounting period and its groups of accounts data
	/// </summary>
	[Serializable()]
	public class AccountsDataPeriod : Interfaces.IAccountsDataPeriod
	{
		#region Members

		/// <summary>
		/// The start date of the period, example 1 July 1990 (first day of period)
		/// </summary>
		protected DateTime _startDate;
		/// <summary>
		/// The end date of the period, example 30 June 1991 (last day of period)
		/// </summary>
		protected DateTime _endDate;

		/// <summary>
		/// Underlying list of groups
		/// </summary>
		protected Interfaces.IAccountsDataPeriodGroupCollection _groups;

		#endregion

		#region Properties

		/// <summary>
		/// The start date of the period, example 1 July 1990 (first day of period)
		/// </summary>
		public virtual DateTime StartDate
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

		/// <summary>
		/// The end date of the period, example 30 June 1991 (last day of period)
		/// </summary>
		public virtual DateTime EndDate
		{
			get
			{
				return _endDate;
			}
			set
			{
				_endDate = value;
			}
		}

		/// <summary>
		/// The List of groups in this period
		/// </summary>
		[XmlIgnore]
		Interfaces.IAccountsDataPeriodGroupCollection Interfaces.IAccountsDataPeriod.Groups
		{
			get
			{
				return _groups;
			}
			set
			{
				_groups = value;
			}
		}

		/// <summary>
		/// The serializer uses this typed property. Groups stored through the interface must be an
		/// AccountsDataPeriodGroupCollection, or this getter throws InvalidCastException.
		/// </summary>
		public virtual AccountsDataPeriodGroupCollection Groups
		{
			get
			{
				return (AccountsDataPeriodGroupCollection)_groups;
			}
			set
			{
				_groups = value;
			}
		}

		#endregion

		#region Methods

		public AccountsDataPeriod()
		{
			// Unset dates default to the DateTime extremes. Lookups compare dates exactly, so a
			// period built without dates is found only by MinValue or MaxValue.
			this._startDate = DateTime.MinValue;
			this._endDate = DateTime.MaxValue;

			this._groups = new AccountsDataPeriodGroupCollection();
		}

		/// <summary>
		/// Chains to this() so Groups exists before the dates are set.
		/// </summary>
		public AccountsDataPeriod(DateTime StartDate, DateTime EndDate) : this()
		{
			this._startDate = StartDate;
			this._endDate = EndDate;
		}

		public override string ToString()
		{
			// ToShortDateString follows the current culture, so this text differs by machine
			// locale.
			return "Accounting Period " + this._startDate.ToShortDateString() + " - " + this._endDate.ToShortDateString();
		}

		#endregion
	}
}
