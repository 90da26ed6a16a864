using System;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Summary description for AccountsData.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(AccountsDataPeriodCollection))]
	public class AccountsData : Interfaces.IAccountsData
	{
		#region Members

		/// <summary>
		/// Underlying list of periods
		/// </summary>
		protected Interfaces.IAccountsDataPeriodCollection _periods;

		#endregion

		#region Properties

		/// <summary>
		/// property to access the underlying list.
		/// </summary>
		[XmlIgnore]
		Interfaces.IAccountsDataPeriodCollection Interfaces.IAccountsData.Periods
		{
			get
			{
				return _periods;
			}
			set
			{
				_periods = value;
			}
		}

		/// <summary>
		/// The XmlSerializer reads and writes this typed property, since the interface one is
		/// XmlIgnore'd. The cast means anything stored through the interface must be an
		/// AccountsDataPeriodCollection.
		/// </summary>
		public virtual AccountsDataPeriodCollection Periods
		{
			get
			{
				return (AccountsDataPeriodCollection)_periods;
			}
			set
			{
				_periods = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// default constructor
		/// </summary>
		public AccountsData()
		{
			// Starts empty, so Periods is not null on a new instance.
			this._periods = new AccountsDataPeriodCollection();
		}

		#endregion
	}
}
