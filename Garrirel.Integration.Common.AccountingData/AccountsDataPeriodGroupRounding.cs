using System;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Represents a rounding level within a group of accounts data
	/// </summary>
	[Serializable()]
	public class AccountsDataPeriodGroupRounding : Interfaces.IAccountsDataPeriodGroupRounding
	{
		#region Members

		/// <summary>
		/// The rounding
		/// </summary>
		protected Decimal _rounding;
		/// <summary>
		/// Is this a default rounding
		/// </summary>
		protected bool _default;
		/// <summary>
		/// The list of Items
		/// </summary>
		protected Interfaces.IAccountsDataPeriodItemsCollection _items;

		#endregion

		#region Properties

		/// <summary>
		/// The rounding
		/// </summary>
		public Decimal Rounding
		{
			get
			{
				return _rounding;
			}
			// The collection checks for a unique value only in its typed Add. Changing it
			// afterwards is not re-checked.
			set
			{
				_rounding = value;
			}
		}

		/// <summary>
		/// Indicates whether this is a default rounding
		/// </summary>
		public bool Default
		{
			get
			{
				return _default;
			}
			// The collection's Add may reset this to false when it already holds a default.
			set
			{
				_default = value;
			}
		}

		/// <summary>
		/// The List of items to use in this rounding
		/// </summary>
		[XmlIgnore]
		Interfaces.IAccountsDataPeriodItemsCollection Interfaces.IAccountsDataPeriodGroupRounding.Items
		{
			get
			{
				return _items;
			}
			set
			{
				_items = value;
			}
		}

		/// <summary>
		/// The serializer uses this typed property. Items stored through the interface must be an
		/// AccountsDataPeriodItemsCollection.
		/// </summary>
		public virtual AccountsDataPeriodItemsCollection Items
		{
			get
			{
				return (AccountsDataPeriodItemsCollection)_items;
			}
			set
			{
				_items = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Rounding defaults to 0 and Default to false.
		/// </summary>
		public AccountsDataPeriodGroupRounding()
		{
			this._items = new AccountsDataPeriodItemsCollection();
		}

		public AccountsDataPeriodGroupRounding(Decimal rounding) : this()
		{
			this._rounding = rounding;
		}

		/// <summary>
		/// Chains through the rounding constructor to this(), so Items exists.
		/// </summary>
		public AccountsDataPeriodGroupRounding(Decimal rounding, bool useDefault) : this(rounding)
		{
			this._default = useDefault;
		}

		public override string ToString()
		{
			// Formats the decimal with the current culture.
			return string.Format("Accounting Group Rounding [Rounding='{0}']", this._rounding);
		}

		#endregion
	}
}
