using System;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.People;

namespace Examples
{
	/// <summary>
	/// Domain &lt;person&gt; &lt;company&gt; &lt;trust&gt; &lt;partnership&gt; &lt;new company name&gt;: builds a
	/// practice dataset with a person (P1), a company (C1) with the person as officer, a trust
	/// (T1) with the person and the company as trustees and the person as beneficiary, and a
	/// partnership (PS1) of the two. It finds each again by type and entity id, renames the
	/// company and prints what hangs off each entity.
	/// </summary>
	public static class Domain
	{
		public static void Run(string[] args)
		{
			PracticeDomain domain = new PracticeDomain();
			IPerson person = domain.CreatePerson(args[0]);
			person.EntityID = "P1";
			ICompany company = domain.CreateCompany();
			company.ActivityName = args[1];
			company.EntityID = "C1";
			company.Officers.Add(person);
			ITrust trust = domain.CreateTrust();
			trust.ActivityName = args[2];
			trust.EntityID = "T1";
			trust.Trustees.Add(person);
			trust.Trustees.Add(company);
			trust.Beneficiaries.Add(person);
			IPartnership partnership = domain.CreatePartnership();
			partnership.ActivityName = args[3];
			partnership.EntityID = "PS1";
			partnership.Partners.Add(person, 60);
			partnership.Partners.Add(company, 40);

			((ICompany)domain.GetDomainEntity(DomainEntityType.Company, "C1")).ActivityName = args[4];

			Console.WriteLine("{0} P1: {1}", DomainEntityType.Person, domain.GetDomainEntity(DomainEntityType.Person, "P1"));
			ICompany foundCompany = (ICompany)domain.GetDomainEntity(DomainEntityType.Company, "C1");
			Console.WriteLine("{0} C1: {1}", foundCompany.DomainEntityType, foundCompany);
			foreach (IOfficership officership in foundCompany.Officers)
				Console.WriteLine("  officer: " + officership.Officer.LegalName);
			foreach (IGeneralPartner partner in foundCompany.Partnerships)
				Console.WriteLine("  partner in: " + partner.Partnership);
			ITrust foundTrust = (ITrust)domain.GetDomainEntity(DomainEntityType.Trust, "T1");
			Console.WriteLine("{0} T1: {1}", foundTrust.DomainEntityType, foundTrust);
			foreach (ITrustee trustee in foundTrust.Trustees)
				Console.WriteLine("  trustee: " + trustee.Owner);
			foreach (IBeneficiary beneficiary in foundTrust.Beneficiaries)
				Console.WriteLine("  beneficiary: " + beneficiary.Owner);
			IPartnership foundPartnership = (IPartnership)domain.GetDomainEntity(DomainEntityType.Partnership, "PS1");
			Console.WriteLine("{0} PS1: {1}", foundPartnership.DomainEntityType, foundPartnership);
			foreach (IGeneralPartner partner in foundPartnership.Partners)
				Console.WriteLine("  partner: {0} {1}%", partner.Owner, partner.PercentageOwned);
		}
	}
}
