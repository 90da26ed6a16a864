/*
 * Wraps one Beneficiary table row as a domain entity. Owner and Activity are stored as DataSetID
 * strings. Each read resolves them into a new wrapper over the related row: a Person or Company
 * for Owner, a Trust or Estate for Activity. Unset start and end dates read as DateTime.MinValue
 * and DateTime.MaxValue, which gives an open-ended period.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.People;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class Beneficiary : EntityBase, IBeneficiary
	{
		#region Fields
		#endregion // Fields

		#region Constructors

		/// <summary>
		/// Builds a new row from the Beneficiary table of the domain's data set and gives it a
		/// fresh GUID string as DataSetID, so the row has an identity before any other property is
		/// set.
		/// </summary>
		public Beneficiary(PracticeDomain practiceDomain)
			: this(practiceDomain.DomainDataSet.Beneficiary.NewBeneficiaryRow())
		{
			this.DataSetID = Guid.NewGuid().ToString();
		}

		public Beneficiary(PracticeDataSet.BeneficiaryRow beneficiaryRow)
			: base(beneficiaryRow)
		{ }

		internal new PracticeDataSet.BeneficiaryRow EntityRow
		{
			get { return (PracticeDataSet.BeneficiaryRow) base.EntityRow; }
			set { base.EntityRow = value; }
		}

		#endregion // Constructors

		#region Public Properties

		public override Boolean HasProperties
		{
			get { return true; }
		}

		#region IPeriod

		public DateTime EndDate
		{
			get {
				// An unset end date reads as DateTime.MaxValue, so a null column and a stored
				// MaxValue look the same to callers, and the setter always writes a value.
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
				// Person is checked before Company, so an owner with both related rows reads as a
				// Person. An Owner ID that matches neither throws ArgumentException rather than
				// returning null.
				if (this.EntityRow.IsOwnerNull()) { return null; }
				if (this.EntityRow.PersonRow != null)
				{
					return new Person(this.EntityRow.PersonRow);
				}
				if (this.EntityRow.CompanyRow != null)
				{
					return new Company(this.EntityRow.CompanyRow);
				}
				throw new ArgumentException("Unknown Beneficiary Owner type, DataSetID: " + this.EntityRow.Owner);
			}
			set
			{
				if (value != null) { this.EntityRow.Owner = value.DataSetID; }
				else { this.EntityRow.SetOwnerNull(); }
			}
		}

		public IActivity Activity
		{
			get
			{
				if (!this.EntityRow.IsActivityNull())
				{
					// Trust is tried before Estate. An Activity ID that resolves to neither throws
					// ArgumentException.
					if (this.EntityRow.TrustRow != null)
					{
						return new UnincorporatedBody.Trust.Trust(this.EntityRow.TrustRow);
					}
					if (this.EntityRow.EstateRow != null)
					{
						return new UnincorporatedBody.Estate.Estate(this.EntityRow.EstateRow);
					}
					throw new ArgumentException("Unknown activity type, DataSetID: " + this.EntityRow.Activity);
				}
				return null;
			}
			set
			{
				if (value != null) { this.EntityRow.Activity = value.DataSetID; }
				else { this.EntityRow.SetActivityNull(); }
			}
		}

		public IEntitlementCollection Entitlements
		{
			get
			{
				// A new collection is built on each read, scoped to this beneficiary through the
				// Beneficiary_Entitlement relation name.
				return new EntitlementCollection((IBeneficiary)this, "Beneficiary_Entitlement");
			}
		}
		#endregion // Public Properties

		#region IDataSetEntity Members

		public string DataSetID
		{
			get { return this.EntityRow.DataSetID; }
			set { this.EntityRow.DataSetID = value; }
		}

		#endregion // IDataSetEntity Members

		#region IExtendedProperties Members

		T Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.GetProperty<T>(string propertyName)
		{
			return base.GetProperty<T>(propertyName);
		}

		void Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.SetProperty<T>(string propertyName, T value)
		{
			base.SetProperty<T>(propertyName, value);
		}

		bool Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.HasProperty<T>(string propertyName)
		{
			return base.HasProperty<T>(propertyName);
		}

		#endregion
	}
}
