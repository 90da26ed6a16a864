using System;
using System.Collections;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// A collection of accounting periods.
	/// </summary>
	public interface IAccountsDataPeriodCollection : IList
	{
		/// <summary>
		/// Gets the period with the given start and end dates, or null.
		/// </summary>
		IAccountsDataPeriod GetPeriod(DateTime startDate, DateTime endDate);


		/// <summary>
		/// Adds the period and returns its index.
		/// </summary>
		int Add(IAccountsDataPeriod item);
		/// <summary>
		/// A read-only typed view, hidden from XML.
		/// </summary>
		[XmlIgnore()] IAccountsDataPeriod this[int index] { get; }
	} //interface
} //ns
