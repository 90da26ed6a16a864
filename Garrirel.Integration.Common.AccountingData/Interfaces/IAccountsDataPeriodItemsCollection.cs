using System.Collections;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// A collection of items.
	/// </summary>
	public interface IAccountsDataPeriodItemsCollection : IList
	{
		/// <summary>
		/// Gets the item with the given code at this level, or null.
		/// </summary>
		IAccountsDataPeriodItem GetItemByCode(string code);


		/// <summary>
		/// Gets the item with the given code, searching sub items too when recurse is set.
		/// </summary>
		IAccountsDataPeriodItem GetItemByCode(string code, bool recurse);


		/// <summary>
		/// AccountsDataPeriodItemsCollection returns the new index. It returns -1 without adding when
		/// the code already exists in the collection or any of its sub items.
		/// </summary>
		int Add(IAccountsDataPeriodItem item);
		/// <summary>
		/// A read-only typed view, hidden from XML.
		/// </summary>
		[XmlIgnore()] IAccountsDataPeriodItem this[int index] { get; }
	} //interface
} //ns
