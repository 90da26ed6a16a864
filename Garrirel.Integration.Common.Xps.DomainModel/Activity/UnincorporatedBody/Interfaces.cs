/*
 * Declares the contracts for the unincorporated activities: partnerships with their general
 * partners, sole trades with their proprietor, trusts with trustees, settlors and beneficiaries,
 * and estates with executors and beneficiaries. Partnerships and estates are non-legal entities
 * while trusts are legal ones, and that decides which owner slot a general partner fills.
 */
using System.Collections;
using Garrirel.Integration.Common.Xps.DomainModel.Tax;
using Garrirel.Integration.Common.Xps.DomainModel.People;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership
{
	public interface IPartnership : IActivity, INonLegalEntity, ITaxableEntity
	{
		IGeneralPartnerPartnershipCollection Partners { get; }
	}

	/// <summary>
	/// A partner of a partnership: a legal Owner or, failing that, a NonLegalOwner.
	/// </summary>
	public interface IGeneralPartner
	{
		ILegalEntity Owner { get; set; }
		/// <summary>
		/// The GeneralPartner table keeps this link in its own NonLegalEntity column, separate from
		/// LegalEntity, and that column's parents are partnerships and estates.
		/// </summary>
		INonLegalEntity NonLegalOwner { get; set; }
		IPartnership Partnership { get; set; }
		decimal PercentageOwned { get; set; }
	}

	public interface IGeneralPartnerOwnerCollection : ICollection { }
	public interface IGeneralPartnerPartnershipCollection : ICollection
	{
		void Add(ILegalEntity partner, decimal percentageOwned);
	}
}

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade
{
	public interface ISoleTrade : IActivity
	{
		IPerson Proprietor { get; set; }
		/// <summary>
		/// A sole trade's Proprietor column has Person, Trust and Estate parents, while Proprietor
		/// above is typed for the person case only.
		/// </summary>
		IOwner ProprietorAllTypes { get; set; }
	}

	public interface ISoleTradeCollection : ICollection { }
}

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	public interface ITrust : IActivity, ILegalEntity, ITaxableEntity
	{
		ITrusteeCollection Trustees { get; }
		ISettlorCollection Settlors { get; }
		IBeneficiaryCollection Beneficiaries { get; }
	}

	public interface ITrustee
	{
		IOwner Owner { get; set; }
		ITrust Trust { get; set; }
	}

	public interface ISettlor
	{
		IOwner Owner { get; set; }
		ITrust Trust { get; set; }
	}

	public interface ITrusteeCollection : ICollection
	{
		ITrustee Add(IOwner owner);
	}
	public interface ISettlorCollection : ICollection { }
}

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate
{
	public interface IEstate : IActivity, INonLegalEntity, ITaxableEntity
	{
		IExecutorCollection Executors { get; }
		IBeneficiaryCollection Beneficiaries { get; }
	}

	public interface IExecutor
	{
		IOwner Owner { get; set; }
		IEstate Estate { get; set; }
	}

	public interface IExecutorCollection : ICollection { }
}
