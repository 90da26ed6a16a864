using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company
{
	public class OfficershipDomainCollection : EntityCollectionBase
	{
		public OfficershipDomainCollection(PracticeDataSet.CompanyOfficerDataTable companyOfficerDataTable) : base(companyOfficerDataTable) { }

		public override string DefaultSortOrder { get { return "Company"; } }
		protected override Type EntityType { get { return typeof(Officership); } }
	}

	/// <summary>
	/// The officers of one company, through the named relation.
	/// </summary>
	public class OfficershipCompanyChildCollection : EntityChildCollectionBase, IOfficershipCompanyChildCollection
	{
		public OfficershipCompanyChildCollection(ICompany parentCompany, string childEntityTableRelationName)
			: base((EntityBase)parentCompany, ((PracticeDataSet)((EntityBase)parentCompany).EntityRow.Table.DataSet).CompanyOfficer, childEntityTableRelationName)
		{
		}

		protected override Type EntityType { get { return typeof(Officership); } }

		/// <summary>
		/// Creates an officership of the officer for this company in the company's own dataset.
		/// </summary>
		public IOfficership Add(ILegalEntity officer)
		{
			IOfficership officership = new PracticeDomain((PracticeDataSet)EntityCollectionTable.DataSet).CreateOfficership();
			officership.Company = (ICompany)ParentEntity;
			officership.Officer = officer;
			return officership;
		}
	}

	/// <summary>
	/// The officerships that one legal entity holds, through the named relation.
	/// </summary>
	public class OfficershipOfficerChildCollection : EntityChildCollectionBase, IOfficershipOfficerChildCollection
	{
		public OfficershipOfficerChildCollection(ILegalEntity parentOfficer, string childEntityTableRelationName)
			: base((EntityBase)parentOfficer, ((PracticeDataSet)((EntityBase)parentOfficer).EntityRow.Table.DataSet).CompanyOfficer, childEntityTableRelationName)
		{
		}

		protected override Type EntityType { get { return typeof(Officership); } }
	}

	/// <summary>
	/// The guarantees given for one company.
	/// </summary>
	public class CompanyGuarantorCollection : EntityChildCollectionBase, ICompanyGuarantorCollection
	{
		public CompanyGuarantorCollection(ICompany parentCompany)
			: base((EntityBase)parentCompany, ((PracticeDataSet)((EntityBase)parentCompany).EntityRow.Table.DataSet).CompanyGuarantor, RelationName(parentCompany, "Guarantee"))
		{
		}

		protected override Type EntityType { get { return typeof(Guarantor); } }

		/// <summary>
		/// The company and financial institution tables each have their own relation.
		/// </summary>
		internal static string RelationName(ICompany company, string suffix)
		{
			return (company is FinancialInstitution.FinancialInstitution ? "FinancialInstitution_" : "Company_") + suffix;
		}
	}
}
