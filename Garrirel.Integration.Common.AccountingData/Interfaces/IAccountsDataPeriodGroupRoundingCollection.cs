using System.Collections;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// A collection of roundings.
	/// </summary>
	public interface IAccountsDataPeriodGroupRoundingCollection : IList
	{
		/// <summary>
		/// Gets the default rounding, or null.
		/// </summary>
		IAccountsDataPeriodGroupRounding GetDefault();


		/// <summary>
		/// AccountsDataPeriodGroupRoundingCollection keeps Rounding values unique: for a value already
		/// present it returns the existing entry's index without adding.
		/// </summary>
		int Add(IAccountsDataPeriodGroupRounding item);
		/// <summary>
		/// A read-only typed view, hidden from XML.
		/// </summary>
		[XmlIgnore()] IAccountsDataPeriodGroupRounding this[int index] { get; }
	} //interface
} //ns
