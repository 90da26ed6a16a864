/*
 * Wraps one GarrirelAccountingPeriodRow, which holds a date range, a byte payload and an optional
 * link to a Trade stored as that Trade's DataSetID.
 */
using System;
using System.Text;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class GarrirelAccountingPeriod : EntityBase, IGarrirelAccountingPeriod
	{
		public GarrirelAccountingPeriod(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.GarrirelAccountingPeriod.NewGarrirelAccountingPeriodRow()){}
		public GarrirelAccountingPeriod( PracticeDataSet.GarrirelAccountingPeriodRow garrirelAccountingPeriodRow ) : base( garrirelAccountingPeriodRow ) {}

		new  internal  PracticeDataSet.GarrirelAccountingPeriodRow EntityRow { get { return ( PracticeDataSet.GarrirelAccountingPeriodRow ) base.EntityRow;} set { base.EntityRow = value;} }

		public ITrade Trade
		{
			get
			{
				// When the Trade column is set, each read gives a new Trade wrapper over the
				// related row.
				if( !EntityRow.IsTradeNull() )
				{
					return new Trade( EntityRow.TradeRow );
				}
				return null;
			}
			set
			{
				if( value != null )
				{
					EntityRow.Trade = value.DataSetID;
				}
				else
				{
					EntityRow.SetTradeNull();
				}
			}
		}
		/// <summary>
		/// A null column reads as a new empty array, never null, so callers can read Length without
		/// a null check.
		/// </summary>
		public byte[] PackageData { get {return EntityRow.IsPackageDataNull() ? new byte[0] : EntityRow.PackageData;} set { EntityRow.PackageData = value; } }
		
		public PackageType PackageType { get { return default( PackageType ); } set { } }
		public Encoding PackageEncoding { get { return new UTF8Encoding(); } set { } }

		/// <summary>
		/// A missing end reads as DateTime.MaxValue and a missing start as DateTime.MinValue, so an
		/// open period covers every date on its open side.
		/// </summary>
		public DateTime EndDate { get { return EntityRow.IsEndDateNull() ? DateTime.MaxValue : EntityRow.EndDate; } set { EntityRow.EndDate = value; } }
		public DateTime StartDate { get { return EntityRow.IsStartDateNull() ? DateTime.MinValue : EntityRow.StartDate; } set { EntityRow.StartDate = value; } }

	}
}
