using System;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// Represents an accounting period and its groups.
	/// </summary>
	public interface IAccountsDataPeriod
	{
		/// <summary>
		/// Gets or sets the start date (first day of the period).
		/// </summary>
		DateTime StartDate { get; set; }


		/// <summary>
		/// Gets or sets the end date (last day of the period).
		/// </summary>
		DateTime EndDate { get; set; }


		/// <summary>
		/// Gets or sets the groups.
		/// </summary>
		/// <value><see cref="IAccountsDataPeriodGroupCollection"/>.</value>
		[XmlIgnore()]
		IAccountsDataPeriodGroupCollection Groups { get; set; }
	} //interface
} //ns
