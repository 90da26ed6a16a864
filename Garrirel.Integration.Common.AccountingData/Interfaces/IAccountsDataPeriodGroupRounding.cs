using System;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// Represents a rounding level within a group and the items at that level.
	/// </summary>
	public interface IAccountsDataPeriodGroupRounding
	{
		/// <summary>
		/// Gets or sets the rounding.
		/// </summary>
		Decimal Rounding { get; set; }


		/// <summary>
		/// Gets or sets whether this is the default rounding.
		/// </summary>
		bool Default { get; set; }


		/// <summary>
		/// Gets or sets the items.
		/// </summary>
		/// <value><see cref="IAccountsDataPeriodItemsCollection"/>.</value>
		[XmlIgnore()]
		IAccountsDataPeriodItemsCollection Items { get; set; }
	} //interface
} //ns
