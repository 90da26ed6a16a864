using System;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.AccountingData.Interfaces
{
	/// <summary>
	/// Represents an item of accounts data and its sub items.
	/// </summary>
	public interface IAccountsDataPeriodItem
	{
		/// <summary>
		/// Gets or sets the code.
		/// </summary>
		string Code { get; set; }


		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		string Name { get; set; }


		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		Decimal Value { get; set; }


		/// <summary>
		/// Gets or sets the sub items.
		/// </summary>
		/// <value><see cref="IAccountsDataPeriodItemsCollection"/>.</value>
		[XmlIgnore()]
		IAccountsDataPeriodItemsCollection SubItems { get; set; }
	} //interface
} //ns
