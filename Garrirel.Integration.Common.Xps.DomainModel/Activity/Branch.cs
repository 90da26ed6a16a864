/*
 * Wraps one BranchRow as a Branch entity and reads and writes its columns through properties. Null
 * columns read back as a neutral value: 0, an empty string, BranchLocationType.Unknown or a null
 * reference. A stored zero and a missing value therefore look alike to callers. The Activity and
 * BranchAddress links hold only the linked entity's DataSetID, and their getters build a new
 * wrapper over the related row on every read.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Utility = Garrirel.Integration.Common.Xps.DataSetFramework.Utility;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class Branch : EntityBase, IBranch
	{
		/// <summary>
		/// Creates a fresh row from the domain's Branch table; a typed NewBranchRow call does not
		/// add the row to the table.
		/// </summary>
		public Branch( PracticeDomain practiceDomain ) : this( practiceDomain.DomainDataSet.Branch.NewBranchRow() ) {}
		public Branch( PracticeDataSet.BranchRow branchRow ) : base( branchRow ) {}

		/// <summary>
		/// Hides the base row behind its typed form; the cast throws InvalidCastException if a row
		/// of another type is ever assigned.
		/// </summary>
		new  internal  PracticeDataSet.BranchRow EntityRow { get { return ( PracticeDataSet.BranchRow ) base.EntityRow;} set { base.EntityRow = value;} }

		public int BranchNumber { get {return EntityRow.IsBranchNumberNull() ? 0 : EntityRow.BranchNumber;} set { EntityRow.BranchNumber = value; } }
		public int NumberOfEmployees { get {return EntityRow.IsNumberOfEmployeesNull() ? 0 : EntityRow.NumberOfEmployees;} set { EntityRow.NumberOfEmployees = value; } }
		public string Name { get {return EntityRow.IsBranchNameNull() ? String.Empty : EntityRow.BranchName;} set { EntityRow.BranchName = value; } }
		/// <summary>
		/// Stored as the enum member's name through ToString and parsed back with
		/// Utility.Enums.StringToEnum, so the column holds names, not numbers.
		/// </summary>
		public BranchLocationType LocationType { get {return EntityRow.IsBranchLocationTypeNull() ? BranchLocationType.Unknown : ( BranchLocationType ) Utility.Enums.StringToEnum( typeof( BranchLocationType ), EntityRow.BranchLocationType );} set { EntityRow.BranchLocationType = value.ToString(); } }
		/// <summary>
		/// Reports Undefaulted while the column is null and Defaulted once any value is stored,
		/// which tells a stored Unknown apart from a missing value.
		/// </summary>
		public ValueStatus LocationType_ValueStatus {get {return EntityRow.IsBranchLocationTypeNull() ? ValueStatus.Undefaulted : ValueStatus.Defaulted;}}

		public IActivity Activity
		{
			get
			{
				// Checks the related parent rows in a fixed order and wraps the first one found;
				// an Activity ID that matches none of the four tables raises ArgumentException
				// instead of returning null.
				if( !EntityRow.IsActivityNull() )
				{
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
					// Only the ID is stored, so the getter can resolve it later only if the
					// activity's row is in one of the four related tables.
					EntityRow.Activity = value.DataSetID;
				}
				else
				{
					EntityRow.SetActivityNull();
				}
			}
		}
		public IPostalContact BranchAddress
		{
			get
			{
				if( !EntityRow.IsBranchAddressNull() )
				{
					return new PostalContact( EntityRow.PostalContactRow );
				}
				return null;
			}
			set
			{
				if( value != null )
				{
					EntityRow.BranchAddress = value.DataSetID;
				}
				else
				{
					EntityRow.SetBranchAddressNull();
				}
			}
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
