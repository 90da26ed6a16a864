/*
 * Wraps one TradeRow as a Trade with its names and descriptions, SIC code, staff count, dates,
 * owning Activity, address and accounting periods. Null columns read back as empty strings, 0,
 * DateTime.MinValue for starts and DateTime.MaxValue for ends. The Activity and address links
 * store only the other entity's DataSetID, and their getters wrap the related row anew on each
 * read. Named extended properties go through the IExtendedProperties members to EntityBase, and
 * HasProperties is true for every Trade.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class Trade : EntityBase, ITrade
	{
		/// <summary>
		/// Unlike the row constructor, this one gives the new row a fresh GUID string as its
		/// DataSetID, so other entities have a key to link to.
		/// </summary>
		public Trade(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.Trade.NewTradeRow()){DataSetID = Guid.NewGuid().ToString();}
		public Trade( PracticeDataSet.TradeRow tradeRow ) : base( tradeRow ) {}

		new  internal  PracticeDataSet.TradeRow EntityRow { get { return ( PracticeDataSet.TradeRow ) base.EntityRow;} set { base.EntityRow = value;} }

		public override bool HasProperties { get { return true;} }

		public string TradingName { get {return EntityRow.IsTradingNameNull() ? string.Empty : EntityRow.TradingName;} set { EntityRow.TradingName = value; } }
		public string SICDescription { get {return EntityRow.IsSICDescriptionNull() ? string.Empty : EntityRow.SICDescription;} set { EntityRow.SICDescription = value; } }
		public string BusinessDescription { get {return EntityRow.IsBusinessDescriptionNull() ? string.Empty : EntityRow.BusinessDescription;} set { EntityRow.BusinessDescription = value; } }
		public int SICNumber { get {return EntityRow.IsSICNumberNull() ? 0 : EntityRow.SICNumber;} set { EntityRow.SICNumber = value; } }
		public IActivity Activity
		{
			get
			{
				if( !EntityRow.IsActivityNull() )
				{
					// Tries the six possible parent tables in this order and wraps the first
					// related row found; an Activity ID that matches none of them raises
					// ArgumentException.
					if( EntityRow.CompanyRow != null )
					{
						return new Company( EntityRow.CompanyRow );
					}
					else if( EntityRow.UnincorporatedPartnershipRow != null )
					{
						return new Partnership( EntityRow.UnincorporatedPartnershipRow );
					}
					else if( EntityRow.SoleTradeRow != null )
					{
						return new SoleTrade( EntityRow.SoleTradeRow );
					}
					else if( EntityRow.TrustRow != null )
					{
						return new Trust( EntityRow.TrustRow );
					}
					else if( EntityRow.EstateRow != null )
					{
						return new Estate( EntityRow.EstateRow );
					}
					else if( EntityRow.FinancialInstitutionRow != null )
					{
						return new FinancialInstitution( EntityRow.FinancialInstitutionRow );
					}
					else
					{
						throw new ArgumentException( "Unknown activity type, DataSetID: " + EntityRow.Activity );
					}
				}
				return null;
			}
			set
			{
				if( value != null )
				{
					// Stores only the ID, so the getter can resolve it only if the activity's row
					// is in one of the six related tables.
					EntityRow.Activity = value.DataSetID;
				}
				else
				{
					EntityRow.SetActivityNull();
				}
			}
		}
		public int NumberOfEmployees { get {return EntityRow.IsNumberOfEmployeesNull() ? 0 : EntityRow.NumberOfEmployees;} set { EntityRow.NumberOfEmployees = value; } }
		public IPostalContact TradeAddress
		{
			get
			{
				// A null column gives null; otherwise the getter wraps the related PostalContact
				// row.
				if( EntityRow.IsTradeAddressNull() )
				{
					return null;
				}
				return new PostalContact( EntityRow.PostalContactRow );
			}
			set
			{
				if( value != null )
				{
					EntityRow.TradeAddress = value.DataSetID;
				}
				else
				{
					EntityRow.SetTradeAddressNull();
				}
			}
		}

		/// <summary>
		/// Each read builds a new collection over the Trade_GarrirelAccountingPeriod relation, so
		/// keep the result rather than re-reading it in a loop.
		/// </summary>
		public IGarrirelAccountingPeriodCollection GarrirelAccountingPeriods { get { return new TradeGarrirelAccountingPeriodCollection( this ); } }

		public DateTime EndDate { get { return EntityRow.IsEndDateNull() ? DateTime.MaxValue : EntityRow.EndDate; } set { EntityRow.EndDate = value; } }
		public DateTime StartDate { get { return EntityRow.IsStartDateNull() ? DateTime.MinValue : EntityRow.StartDate; } set { EntityRow.StartDate = value; } }

		public DateTime DateModified {get {return EntityRow.IsDateModifiedNull() ? DateTime.MinValue : EntityRow.DateModified;} set { EntityRow.DateModified = value; } }

		/// <summary>
		/// EntityID is a separate column from DataSetID and reads as an empty string when null.
		/// </summary>
		public string EntityID { get { return EntityRow.IsEntityIDNull() ? string.Empty : EntityRow.EntityID; } set { EntityRow.EntityID = value; } }

		public DomainEntityType DomainEntityType
		{
			get { return DomainEntityType.Trade; }
		}

		/// <summary>
		/// Reads and writes the key column directly, without the null mapping the other properties
		/// use.
		/// </summary>
		public string DataSetID
		{
			get { return EntityRow.DataSetID; }
			set { EntityRow.DataSetID = value; }
		}

		public override string ToString()
		{
			return TradingName;
		}

		/// <summary>
		/// These explicit interface members forward to EntityBase and can be reached only through
		/// an IExtendedProperties reference.
		/// </summary>
		T IExtendedProperties.GetProperty<T>( string propertyName )
		{
			return base.GetProperty<T>( propertyName );
		}

		void IExtendedProperties.SetProperty<T>( string propertyName, T propertyValue )
		{
			base.SetProperty<T>( propertyName, propertyValue );
		}

		bool IExtendedProperties.HasProperty<T>( string propertyName )
		{
			return base.HasProperty<T>( propertyName );
		}
	}
}
