using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// Represents a group of accounts data within a period.
	/// </summary>
	public interface IAccountsDataPeriodGroup
	{
		/// <summary>
		/// Gets or sets the group name.
		/// </summary>
		string Name { get; set; }


		/// <summary>
		/// Gets or sets the roundings.
		/// </summary>
		/// <value><see cref="IAccountsDataPeriodGroupRoundingCollection"/>.</value>
		[XmlIgnore()]
		IAccountsDataPeriodGroupRoundingCollection Roundings { get; set; }
	} //interface
} //ns
