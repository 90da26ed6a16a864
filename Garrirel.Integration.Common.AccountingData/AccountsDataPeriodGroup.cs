using System;
using System.Xml.Serialization;
using Garrirel.Integration.Common.Accounts;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Represents a certain group of accounts data
	/// </summary>
	[Serializable()]
	public class AccountsDataPeriodGroup : Interfaces.IAccountsDataPeriodGroup
	{
		#region Members

		/// <summary>
		/// The group name
		/// </summary>
		protected string _name;
		/// <summary>
		/// The list of roundings
		/// </summary>
		protected Interfaces.IAccountsDataPeriodGroupRoundingCollection _roundings;

		#endregion

		#region Properties

		/// <summary>
		/// The group name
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
		/// The List of roundings to use
		/// </summary>
		[XmlIgnore]
		Interfaces.IAccountsDataPeriodGroupRoundingCollection Interfaces.IAccountsDataPeriodGroup.Roundings
		{
			get
			{
				return _roundings;
			}
			set
			{
				_roundings = value;
			}
		}

		/// <summary>
		/// The serializer uses this typed property. The interface setter must be given an
		/// AccountsDataPeriodGroupRoundingCollection, or this getter throws.
		/// </summary>
		public virtual AccountsDataPeriodGroupRoundingCollection Roundings
		{
			get
			{
				return (AccountsDataPeriodGroupRoundingCollection)_roundings;
			}
			set
			{
				_roundings = value;
			}
		}

		#endregion

		#region Methods

		public AccountsDataPeriodGroup()
		{
			this._roundings = new AccountsDataPeriodGroupRoundingCollection();
		}

		/// <summary>
		/// Chains to this() so Roundings exists.
		/// </summary>
		public AccountsDataPeriodGroup(string Name) : this()
		{
			this._name = Name;
		}

		public AccountsDataPeriodGroup(Group Name) : this()
		{
			// Stores Group.ToString(), the same text GetByName(Group) compares with. A group named
			// from a string must use exactly that text to be found.
			this._name = Name.ToString();
		}

		public override string ToString()
		{
			return "Accounting Group '" + this._name + "'";
		}

		#endregion
	}
}
