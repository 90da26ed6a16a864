using System.Collections;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// A collection of groups.
	/// </summary>
	public interface IAccountsDataPeriodGroupCollection : IList
	{
		/// <summary>
		/// Gets the first group with the given name, or null.
		/// </summary>
		IAccountsDataPeriodGroup GetByName(string groupName);


		/// <summary>
		/// Adds the group and returns its index.
		/// </summary>
		int Add(IAccountsDataPeriodGroup item);
		/// <summary>
		/// A read-only typed view, hidden from XML.
		/// </summary>
		[XmlIgnore()] IAccountsDataPeriodGroup this[int index] { get; }
	} //interface
} //ns
