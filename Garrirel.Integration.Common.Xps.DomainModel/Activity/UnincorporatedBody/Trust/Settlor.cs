/*
 * Wraps one Settlor table row as a domain entity that links an owner, either a person or a
 * company, to a trust. Both links are stored as DataSetID strings in the Owner and Activity
 * columns. Each read resolves them into a new wrapper over the related row, and setting null
 * clears the column.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.People;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	public class Settlor : EntityBase, ISettlor
	{
		#region Fields
		#endregion // Fields
		
		#region Constructors

		public Settlor(PracticeDomain practiceDomain)
			: this(practiceDomain.DomainDataSet.Settlor.NewSettlorRow())
		{ }

		public Settlor(PracticeDataSet.SettlorRow settlorRow)
			: base(settlorRow)
		{ }

		internal new PracticeDataSet.SettlorRow EntityRow
		{
			get { return (PracticeDataSet.SettlorRow) base.EntityRow; }
			set { base.EntityRow = value; }
		}
		#endregion // Constructors

		#region Public Properties

		public IOwner Owner
		{
			get
			{
				if (this.EntityRow.IsOwnerNull()) { return null; }
				// Person is checked before Company, so an owner with both related rows reads as a
				// Person. An Owner ID that matches neither throws ArgumentException.
				if (this.EntityRow.PersonRow != null)
				{
					return new Person(this.EntityRow.PersonRow);
				}
				if (this.EntityRow.CompanyRow != null)
				{
					return new Company(this.EntityRow.CompanyRow);
				}
				throw new ArgumentException("Unknown Settlor Owner type, DataSetID: " + this.EntityRow.Owner);
			}
			set
			{
				if (value != null) { this.EntityRow.Owner = value.DataSetID; }
				else { this.EntityRow.SetOwnerNull(); }
			}
		}

		public ITrust Trust
		{
			get
			{
				if(this.EntityRow.IsActivityNull()){return null;}
				// Only a Trust row is accepted. A non-null Activity ID with no matching Trust row
				// throws ArgumentException instead of returning null.
				if(this.EntityRow.TrustRow != null)
				{
					return new Trust(this.EntityRow.TrustRow);
				}
				throw new ArgumentException("Unknown Activity type, DataSetID: " + this.EntityRow.Activity);
			}
			set
			{
				if (value != null) { this.EntityRow.Activity = value.DataSetID; }
				else { this.EntityRow.SetActivityNull(); }
			}
		}
		#endregion // Public Properties

		#region Private Methods
		#endregion // Private Methods
	}
}
