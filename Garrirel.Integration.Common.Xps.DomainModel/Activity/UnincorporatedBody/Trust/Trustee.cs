/*
 * Wraps one Trustee table row as a domain entity that ties an owner, either a person or a company,
 * to a trust for a period, with a principal flag and a cessation reason. Owner and Trust are
 * stored as DataSetID strings, and each read resolves them into a new wrapper over the related
 * row. Null start and end dates read as DateTime.MinValue and DateTime.MaxValue.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.People;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	public class Trustee : EntityBase, ITrustee
	{
		#region Fields
		#endregion // Fields
		
		#region Constructors

		public Trustee(PracticeDomain practiceDomain)
			: this(practiceDomain.DomainDataSet.Trustee.NewTrusteeRow())
		{ }

		public Trustee(PracticeDataSet.TrusteeRow trusteeRow)
			: base(trusteeRow)
		{ }

		internal new PracticeDataSet.TrusteeRow EntityRow
		{
			get { return (PracticeDataSet.TrusteeRow) base.EntityRow; }
			set { base.EntityRow = value; }
		}
		#endregion // Constructors

		#region Public Properties

		#region IPeriod

		public DateTime EndDate
		{
			get {
				// An unset end date reads as DateTime.MaxValue, so an open-ended appointment
				// compares later than any real date.
				return this.EntityRow.IsEndDateNull() ? DateTime.MaxValue : this.EntityRow.EndDate;
			}
			set {
				this.EntityRow.EndDate = value;
			}
		}

		public DateTime StartDate
		{
			get {
				return this.EntityRow.IsStartDateNull() ? DateTime.MinValue : this.EntityRow.StartDate;
			}
			set {
				this.EntityRow.StartDate = value;
			}
		}

		#endregion // IPeriod

		public IOwner Owner
		{
			get
			{
				if (this.EntityRow.IsOwnerNull()) { return null; }
				// Person is checked before Company. An Owner ID that matches neither throws
				// ArgumentException.
				if (this.EntityRow.PersonRow != null)
				{
					return new Person(this.EntityRow.PersonRow);
				}
				if (this.EntityRow.CompanyRow != null)
				{
					return new Company(this.EntityRow.CompanyRow);
				}
				throw new ArgumentException("Unknown Trustee Owner type, DataSetID: " + this.EntityRow.Owner);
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
				// A non-null Activity ID that matches no Trust row throws ArgumentException
				// instead of returning null.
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
		public Boolean IsPrincipal
		{
			get
			{
				// A null column reads as false, so a trustee is non-principal unless the flag is
				// set.
				return this.EntityRow.IsIsPrincipalNull() ? false : this.EntityRow.IsPrincipal;
			}
			set
			{
				this.EntityRow.IsPrincipal = value;
			}
		}

		public String CessationReason
		{
			get
			{
				return this.EntityRow.IsCessationReasonNull() ? String.Empty : this.EntityRow.CessationReason;
			}
			set
			{
				this.EntityRow.CessationReason = value;
			}
		}
		#endregion // Public Properties

		#region Private Methods
		#endregion // Private Methods
	}
}
