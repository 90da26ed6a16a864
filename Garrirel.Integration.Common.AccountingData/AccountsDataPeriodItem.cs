/*
 * Holds one line of accounts data: a code, a name, a decimal value and a nested collection of sub
 * items, so items form a tree. The constructors taking enums from the Accounts.Item types store
 * the enum's ToString name as the code, which lets AccountsDataPeriodItemsCollection.GetItemByCode
 * find them by the same enum value.
 */
using System;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// An item of accounts data with its value and sub items
	/// </summary>
	[Serializable()]
	public class AccountsDataPeriodItem : Interfaces.IAccountsDataPeriodItem
	{
		#region Members

		/// <summary>
		/// The item code
		/// </summary>
		protected string _code;
		/// <summary>
		/// The item name
		/// </summary>
		protected string _name;
		/// <summary>
		/// The item value
		/// </summary>
		protected Decimal _value;

		/// <summary>
		/// The list of sub items
		/// </summary>
		protected Interfaces.IAccountsDataPeriodItemsCollection _subItems;

		#endregion

		#region Properties

		/// <summary>
		/// The item code
		/// </summary>
		public virtual string Code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}

		/// <summary>
		/// The item name
		/// </summary>
		public virtual string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// The item value
		/// </summary>
		public virtual Decimal Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// The List of sub items
		/// </summary>
		[XmlIgnore]
		Interfaces.IAccountsDataPeriodItemsCollection Interfaces.IAccountsDataPeriodItem.SubItems
		{
			get
			{
				return _subItems;
			}
			set
			{
				_subItems = value;
			}
		}

		/// <summary>
		/// Casts the stored collection to the concrete type, so a different
		/// IAccountsDataPeriodItemsCollection assigned through the interface property makes this
		/// getter throw InvalidCastException; a null stored value reads as null.
		/// </summary>
		public virtual AccountsDataPeriodItemsCollection SubItems
		{
			get
			{
				return (AccountsDataPeriodItemsCollection)_subItems;
			}
			set
			{
				_subItems = value;
			}
		}

		#endregion

		#region Methods

		public AccountsDataPeriodItem()
		{
			// Every constructor chains here, so SubItems starts as an empty collection rather than
			// null.
			this._subItems = new AccountsDataPeriodItemsCollection();
		}

		public AccountsDataPeriodItem(string Code, string Name, Decimal Value) : this()
		{
			// Code, name and value are stored as given; nothing is checked here, and codes are
			// kept unique only by the typed Add of the items collection.
			this._code = Code;
			this._name = Name;
			this._value = Value;
		}

		/// <summary>
		/// Code.ToString() gives the member name for a defined value and the number for a value the
		/// enum does not define.
		/// </summary>
		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.Assets Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.Capital Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.Disallowables Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.Expenses Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.FixedAssets Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.Income Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.Liabilities Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public AccountsDataPeriodItem(Garrirel.Integration.Common.Accounts.Item.Profit Code, string Name, Decimal Value) : this(Code.ToString(), Name, Value)
		{
		}

		public override string ToString()
		{
			// Decimal.ToString uses the current culture and keeps the value's scale, so name Cash
			// with 12.50 gives Accounting Item 'Cash' (12.50) under a culture with a decimal
			// point.
			return "Accounting Item '" + this._name + "' (" + this._value.ToString() + ")";
		}

		#endregion
	}
}
