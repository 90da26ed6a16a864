/*
 * Wraps the share capital, share class, company member and shareholding rows of the practice
 * dataset, and offers collections over them both across the dataset and per company. Each
 * wrapper's PracticeDomain constructor builds a new row and stamps it with a fresh GUID as
 * DataSetID, but only ShareClass exposes that key as a property. The per-company collections reuse
 * CompanyGuarantorCollection.RelationName, so a company and a financial institution reach their
 * rows through different relations over the same child table.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company
{
	/// <summary>
	/// Wraps a CompanyShareCapitalRow.
	/// </summary>
	public class ShareCapital : EntityBase, IShareCapital
	{
		public ShareCapital(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.CompanyShareCapital.NewCompanyShareCapitalRow())
		{
			// Sets the key through the row's string indexer. This is the same column that the
			// typed DataSetID property of the row reads.
			EntityRow["DataSetID"] = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Wraps an existing row; the row is not changed.
		/// </summary>
		public ShareCapital(PracticeDataSet.CompanyShareCapitalRow shareCapitalRow) : base(shareCapitalRow) { }
	}

	/// <summary>
	/// Wraps a CompanyShareClassRow.
	/// </summary>
	public class ShareClass : EntityBase, IShareClass, IDataSetEntity
	{
		public ShareClass(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.CompanyShareClass.NewCompanyShareClassRow())
		{
			DataSetID = Guid.NewGuid().ToString();
		}

		public ShareClass(PracticeDataSet.CompanyShareClassRow shareClassRow) : base(shareClassRow) { }

		/// <summary>
		/// Casts on every access. The cast holds because both constructors build on a
		/// CompanyShareClassRow. Reading before the key is set throws StrongTypingException.
		/// </summary>
		public string DataSetID { get { return ((PracticeDataSet.CompanyShareClassRow)EntityRow).DataSetID; } set { ((PracticeDataSet.CompanyShareClassRow)EntityRow).DataSetID = value; } }
	}

	/// <summary>
	/// Wraps a CompanyMemberRow.
	/// </summary>
	public class ShareMembership : EntityBase, IShareMembership
	{
		public ShareMembership(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.CompanyMember.NewCompanyMemberRow())
		{
			// Sets the key by column name, as ShareCapital does.
			EntityRow["DataSetID"] = Guid.NewGuid().ToString();
		}

		public ShareMembership(PracticeDataSet.CompanyMemberRow companyMemberRow) : base(companyMemberRow) { }
	}

	/// <summary>
	/// Wraps a ShareHoldingRow.
	/// </summary>
	public class ShareHolding : EntityBase, IShareHolding
	{
		public ShareHolding(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.ShareHolding.NewShareHoldingRow())
		{
			// Sets the key by column name, as ShareCapital does.
			EntityRow["DataSetID"] = Guid.NewGuid().ToString();
		}

		public ShareHolding(PracticeDataSet.ShareHoldingRow shareHoldingRow) : base(shareHoldingRow) { }
	}

	/// <summary>
	/// A period collection, which fits because the share capital table has StartDate and EndDate
	/// columns.
	/// </summary>
	public class ShareCapitalDomainCollection : PeriodEntityCollection
	{
		public ShareCapitalDomainCollection(PracticeDataSet.CompanyShareCapitalDataTable shareCapitalDataTable) : base(shareCapitalDataTable) { }

		/// <summary>
		/// Sorts by the Company link column, which groups the rows of each company together.
		/// </summary>
		public override string DefaultSortOrder { get { return "Company"; } }
		protected override Type EntityType { get { return typeof(ShareCapital); } }
	}

	/// <summary>
	/// DataSetEntityCollection fits ShareClass, the only wrapper here that implements
	/// IDataSetEntity.
	/// </summary>
	public class ShareClassDomainCollection : DataSetEntityCollection
	{
		public ShareClassDomainCollection(PracticeDataSet.CompanyShareClassDataTable shareClassDataTable) : base(shareClassDataTable) { }

		/// <summary>
		/// The share class table has no column other than DataSetID, so that is the only sort key
		/// it offers.
		/// </summary>
		public override string DefaultSortOrder { get { return "DataSetID"; } }
		protected override Type EntityType { get { return typeof(ShareClass); } }
	}

	public class ShareMembershipDomainCollection : EntityCollectionBase
	{
		public ShareMembershipDomainCollection(PracticeDataSet.CompanyMemberDataTable companyMemberDataTable) : base(companyMemberDataTable) { }

		/// <summary>
		/// Sorts by Company, the only link column of the member table.
		/// </summary>
		public override string DefaultSortOrder { get { return "Company"; } }
		protected override Type EntityType { get { return typeof(ShareMembership); } }
	}

	public class ShareHoldingDomainCollection : EntityCollectionBase
	{
		public ShareHoldingDomainCollection(PracticeDataSet.ShareHoldingDataTable shareHoldingDataTable) : base(shareHoldingDataTable) { }

		/// <summary>
		/// ShareHolding rows also carry nothing but DataSetID.
		/// </summary>
		public override string DefaultSortOrder { get { return "DataSetID"; } }
		protected override Type EntityType { get { return typeof(ShareHolding); } }
	}

	/// <summary>
	/// The share capital of one company.
	/// </summary>
	public class CompanyShareCapitalCollection : EntityChildCollectionBase, ICompanyShareCapitalCollection
	{
		/// <summary>
		/// The relation is Company_ShareCapital or FinancialInstitution_ShareCapital, and both read
		/// CompanyShareCapital.Company.
		/// </summary>
		public CompanyShareCapitalCollection(ICompany parentCompany)
			: base((EntityBase)parentCompany, ((PracticeDataSet)((EntityBase)parentCompany).EntityRow.Table.DataSet).CompanyShareCapital, CompanyGuarantorCollection.RelationName(parentCompany, "ShareCapital"))
		{
		}

		protected override Type EntityType { get { return typeof(ShareCapital); } }
	}

	/// <summary>
	/// The members of one company.
	/// </summary>
	public class CompanyShareMembershipCollection : EntityChildCollectionBase, ICompanyShareMembershipCollection
	{
		/// <summary>
		/// The relation is Company_Member or FinancialInstitution_Member, and both read
		/// CompanyMember.Company, the only column besides the key.
		/// </summary>
		public CompanyShareMembershipCollection(ICompany parentCompany)
			: base((EntityBase)parentCompany, ((PracticeDataSet)((EntityBase)parentCompany).EntityRow.Table.DataSet).CompanyMember, CompanyGuarantorCollection.RelationName(parentCompany, "Member"))
		{
		}

		protected override Type EntityType { get { return typeof(ShareMembership); } }
	}
}
