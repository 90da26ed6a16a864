using System;
using System.Collections;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution
{
	public interface IFinancialInstitution : ICompany { }

	public interface IBankAccount
	{
		int SortCode { get; set; }
		IFinancialInstitution FinancialInstitution { get; }
	}

	public interface IBankAccountCollection : ICollection { }

	/// <summary>
	/// Wraps a BankAccountRow. The account belongs to the owner it was added to and is held at
	/// the institution with the same sort code.
	/// </summary>
	public class BankAccount : EntityBase, IBankAccount
	{
		public BankAccount(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.BankAccount.NewBankAccountRow())
		{
			EntityRow.DataSetID = Guid.NewGuid().ToString();
		}

		public BankAccount(PracticeDataSet.BankAccountRow bankAccountRow) : base(bankAccountRow) { }

		internal new PracticeDataSet.BankAccountRow EntityRow { get { return (PracticeDataSet.BankAccountRow)base.EntityRow; } set { base.EntityRow = value; } }

		/// <summary>
		/// A null sort code reads as 0, which matches no institution.
		/// </summary>
		public int SortCode { get { return EntityRow.IsSortCodeNull() ? 0 : EntityRow.SortCode; } set { EntityRow.SortCode = value; } }

		/// <summary>
		/// The first institution of the dataset with this account's sort code, or null. This is
		/// the reverse of FinancialInstitution.ClientBankAccounts.
		/// </summary>
		public IFinancialInstitution FinancialInstitution
		{
			get
			{
				IFinancialInstitution[] institutions = ((FinancialInstitutionDomainCollection)new PracticeDomain((PracticeDataSet)EntityRow.Table.DataSet).FinancialInstitutions).Select("SortCode=" + SortCode.ToString() + " AND Not(SortCode = 0)");
				return institutions.Length > 0 ? institutions[0] : null;
			}
		}
	}

	public class BankAccountDomainCollection : EntityCollectionBase
	{
		public BankAccountDomainCollection(PracticeDataSet.BankAccountDataTable bankAccountDataTable) : base(bankAccountDataTable) { }

		public override string DefaultSortOrder { get { return "SortCode"; } }
		public new BankAccount[] Select(string whereClause) { return (BankAccount[])base.Select(whereClause); }
		protected override Type EntityType { get { return typeof(BankAccount); } }
	}

	/// <summary>
	/// The bank accounts of one owner, through the named relation.
	/// </summary>
	public class BankAccountChildCollection : EntityChildCollectionBase, IBankAccountCollection
	{
		public BankAccountChildCollection(IDomainEntity parentOwner, string childEntityTableRelationName)
			: base((EntityBase)parentOwner, ((PracticeDataSet)((EntityBase)parentOwner).EntityRow.Table.DataSet).BankAccount, childEntityTableRelationName)
		{
		}

		protected override Type EntityType { get { return typeof(BankAccount); } }

		/// <summary>
		/// This only points the account's owner at this collection's parent.
		/// </summary>
		public void Add(IBankAccount bankAccount)
		{
			((EntityBase)bankAccount).EntityRow[ForeignKey] = ParentEntity.EntityRow[PrimaryKey];
		}
	}
}
