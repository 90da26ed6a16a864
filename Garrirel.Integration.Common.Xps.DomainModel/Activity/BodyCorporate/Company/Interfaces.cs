/*
 * Declares the company contract and the officer, share and guarantee contracts around it, together
 * with the enums that the company wrapper stores by member name.
 */
using System;
using System.Collections;
using Garrirel.Integration.Common.Xps.DomainModel.Tax;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company
{
	public interface ICompany : IActivity, ILegalEntity, ITaxableEntity
	{
		BusinessSizeType BusinessSize { get; set; }
		BusinessStatusType BusinessStatus { get; set; }
		string CompaniesHouseReference { get; set; }
		string CountryOfRegistration { get; set; }
		int RegisteredNumber { get; set; }
		DateTime RegistrationDate { get; set; }
		/// <summary>
		/// Officers lists this company's own officers, while Officerships lists the companies this
		/// company serves as an officer.
		/// </summary>
		IOfficershipCompanyChildCollection Officers { get; }
		IOfficershipOfficerChildCollection Officerships { get; }
		IGeneralPartnerOwnerCollection Partnerships { get; }
	}

	/// <summary>
	/// An officer (a person, company or financial institution) of a company.
	/// </summary>
	public interface IOfficership
	{
		ICompany Company { get; set; }
		ILegalEntity Officer { get; set; }
	}

	public interface IGuarantor { }
	public interface IShareCapital { }
	public interface IShareClass { }
	public interface IShareHolding { }
	public interface IShareMembership { }

	public interface ICompanyShareCapitalCollection : ICollection { }
	public interface ICompanyGuarantorCollection : ICollection { }
	public interface ICompanyShareMembershipCollection : ICollection { }
	public interface IOfficershipCompanyChildCollection : ICollection
	{
		/// <summary>
		/// Returns the new officership, already linked to the collection's company and to the given
		/// officer.
		/// </summary>
		IOfficership Add(ILegalEntity officer);
	}
	public interface IOfficershipOfficerChildCollection : ICollection { }

	/// <summary>
	/// Role of a company officer. Stored by name.
	/// </summary>
	public enum OfficerType
	{
	}

	/// <summary>
	/// Only NotAvailable, the zero value, is declared, and the company wrapper returns it when the
	/// column is null. BusinessSizeType below works the same way.
	/// </summary>
	public enum BusinessStatusType
	{
		NotAvailable = 0
	}

	public enum BusinessSizeType
	{
		NotAvailable = 0
	}
}
