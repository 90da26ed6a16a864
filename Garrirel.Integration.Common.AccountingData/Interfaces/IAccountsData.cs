using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// Represents the accounts data: a list of accounting periods.
	/// </summary>
	public interface IAccountsData
	{
		/// <summary>
		/// Gets or sets the periods.
		/// </summary>
		/// <value><see cref="IAccountsDataPeriodCollection"/>.</value>
		[XmlIgnore()]
		IAccountsDataPeriodCollection Periods { get; set; }
	} //interface
} //ns
