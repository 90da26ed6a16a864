/*
 * Creates and finds the entities of a practice, all held in one PracticeDataSet. Each collection
 * property builds a new wrapper around one table of that dataset on every read, so nothing is
 * cached and two reads give two distinct objects. Each Create method constructs an entity bound to
 * this domain, passes it to Add on the matching collection and returns it. The labelled or named
 * overloads call the plain Create method first and set the value afterwards. The indexer maps a
 * DomainEntityType to its collection, and GetDomainEntity uses the indexer to find an entity by
 * id.
 */
using System;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel
{
    [Serializable]
    public class PracticeDomain : EntityDomain, IPracticeDomain
    {
        /// <summary>
        /// Binds the domain to a dataset supplied by the caller; every collection property reads
        /// its table from that dataset.
        /// </summary>
        public PracticeDomain( Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet domainDataSet )
            : base( domainDataSet )
        {}


		/// <summary>
		/// Starts the domain on its own new PracticeDataSet instead of an existing one.
		/// </summary>
		public PracticeDomain()
			: this( new Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet() )
		{}


		/// <summary>
		/// Hides the base property to return the typed dataset; the getter's cast throws
		/// InvalidCastException if the base value is any other DataSet type.
		/// </summary>
		public new PracticeDataSet DomainDataSet
		{
			get { return (PracticeDataSet) base.DomainDataSet; }
			set { base.DomainDataSet = value; }
		}
		
		
	    public IDomainEntityCollection People
		{
            // A new PersonDomainCollection is made on each read, so a caller that keeps one can
            // hold it instead of reading the property again.
            get { return new People.PersonDomainCollection( this.DomainDataSet.Person ); }
		}

		public IEntityCollection PersonContacts
		{
            get { return new People.PersonContactCollection( this.DomainDataSet.PersonContact ); }
		}

		public IEntityCollection Contacts
		{
			// Unlike the other collections, this one is given the whole domain rather than a
			// single table.
			get { return new Contacts.ContactCollection( this ); }
		} 

		public IDomainEntityCollection PostalContacts
		{
            get { return new Contacts.PostalContactDomainCollection( this.DomainDataSet.PostalContact ); }
		}

		public IDomainEntityCollection EmailContacts
		{
            get { return new Contacts.EmailContactDomainCollection( this.DomainDataSet.EmailContact ); }
		}

		public IDomainEntityCollection TelephoneContacts
		{
			get { return new Contacts.TelephoneContactDomainCollection( this.DomainDataSet.TelephoneContact ); }
		}

		public IDomainEntityCollection URIContacts
		{
			get { return new Contacts.URIContactDomainCollection( this.DomainDataSet.URIContact ); }
		}

		public IEntityCollection InterPersonRelationships
		{
			get { return new People.InterPersonRelationshipDomainCollection( this.DomainDataSet.InterPersonRelationship ); }
		}
		
		public IDomainEntityCollection Companies
		{
            get { return new Activity.BodyCorporate.Company.CompanyDomainCollection( this.DomainDataSet.Company ); }
		}

		public IEntityCollection Officerships
		{
            // Officerships are kept in the CompanyOfficer table.
            get { return new Activity.BodyCorporate.Company.OfficershipDomainCollection( this.DomainDataSet.CompanyOfficer ); }
		}

		public IDomainEntityCollection SoleTrades
		{
            get { return new Activity.UnincorporatedBody.SoleTrade.SoleTradeDomainCollection( this.DomainDataSet.SoleTrade ); }
		}

		public IDomainEntityCollection Trusts
		{
            get { return new Activity.UnincorporatedBody.Trust.TrustDomainCollection( this.DomainDataSet.Trust ); }
		}

        public IDomainEntityCollection Estates
        {
            get { return new Activity.UnincorporatedBody.Estate.EstateDomainCollection( this.DomainDataSet.Estate ); }
        }

		public IDomainEntityCollection Trades
		{
            get { return new Activity.TradeDomainCollection( this.DomainDataSet.Trade ); }
		}

		public IEntityCollection Advisors
		{
            get { return new Activity.AdvisorDomainCollection( this.DomainDataSet.Advisor ); }
		}

		public IEntityCollection Branches
		{
			get { return new Activity.BranchDomainCollection( this.DomainDataSet.Branch ); }
		}

		public IDataSetEntityCollection ActivityContacts
		{
			get { return new Activity.ActivityContactDomainCollection( this.DomainDataSet.ActivityContact ); }
		}

		public IEntityCollection ActivityParentUndertakings
		{
			get { return new Activity.ActivityParentUndertakingDomainCollection( this.DomainDataSet.ActivityParentUndertaking ); }
		}

		public IPeriodEntityCollection ShareCapitals
		{
			// Typed IPeriodEntityCollection rather than IEntityCollection; CreateShareCapital
			// relies on this.
			get { return new Activity.BodyCorporate.Company.ShareCapitalDomainCollection( this.DomainDataSet.CompanyShareCapital ); }
		}
		
		public IDataSetEntityCollection ShareClasses
		{
			get { return new Activity.BodyCorporate.Company.ShareClassDomainCollection( this.DomainDataSet.CompanyShareClass ); }
		}
		
		public IEntityCollection CompanyMemberships
		{
			// Memberships are ShareMembership entities kept in the CompanyMember table, and
			// CreateCompanyMember returns them.
			get { return new Activity.BodyCorporate.Company.ShareMembershipDomainCollection( this.DomainDataSet.CompanyMember ); }
		}

		public IEntityCollection GeneralPartners
		{
			get { return new Activity.UnincorporatedBody.Partnership.GeneralPartnerDomainCollection( this.DomainDataSet.GeneralPartner ); }
		}

		public IEntityCollection Trustees
		{
			get { return new Activity.UnincorporatedBody.Trust.TrusteeDomainCollection( this.DomainDataSet.Trustee ); }
		}

		public IEntityCollection Beneficiaries
		{
			get { return new Activity.BeneficiaryDomainCollection( this.DomainDataSet.Beneficiary ); }
		}

		public IEntityCollection Entitlements
		{
			get { return new Activity.EntitlementDomainCollection( this.DomainDataSet.Entitlement ); }
		}

		public IEntityCollection Settlors
		{
			get { return new Activity.UnincorporatedBody.Trust.SettlorDomainCollection( this.DomainDataSet.Settlor ); }
		}

		public IEntityCollection Executors
		{
			get { return new Activity.UnincorporatedBody.Estate.ExecutorDomainCollection( this.DomainDataSet.Executor ); }
		}

        public IDomainEntityCollection Partnerships
        {
			get { return new PartnershipDomainCollection( this.DomainDataSet.UnincorporatedPartnership ); }
        }

        public IDomainEntityCollection FinancialInstitutions
        {
			get { return new FinancialInstitutionDomainCollection( this.DomainDataSet.FinancialInstitution ); }
        }

        public IEntityCollection BankAccounts
        {
			get { return new BankAccountDomainCollection( this.DomainDataSet.BankAccount ); }
        }

        public IEntityCollection CompanyGuarantors
        {
			get { return new Activity.BodyCorporate.Company.GuarantorDomainCollection( this.DomainDataSet.CompanyGuarantor );	}
        }

        public IEntityCollection ShareHoldings
        {
			get { return new Activity.BodyCorporate.Company.ShareHoldingDomainCollection( this.DomainDataSet.ShareHolding );	}
        }

        public IEntityCollection GarrirelAccountingPeriods
        {
            get { return new Activity.GarrirelAccountingPeriodDomainCollection( this.DomainDataSet.GarrirelAccountingPeriod ); }
        }


        /// <summary>
        /// Like the other Create methods, this adds the entity at once, so the caller fills in its
        /// details after it is already in the collection.
        /// </summary>
        public IGuarantor CreateGuarantor()
        {
            Activity.BodyCorporate.Company.Guarantor guarantor =  new Activity.BodyCorporate.Company.Guarantor( this );

            this.CompanyGuarantors.Add( guarantor );

            return guarantor;
        }


		/// <summary>
		/// Example: a new Person bound to this domain is passed to Add on a fresh People wrapper
		/// over the Person table, then returned as IPerson.
		/// </summary>
		public IPerson CreatePerson()
		{
			Person person = new Person( this );
			this.People.Add( person );
			return person;
		}

        public Activity.UnincorporatedBody.Partnership.IPartnership CreatePartnership()
        {
            Activity.UnincorporatedBody.Partnership.Partnership partnership = new Activity.UnincorporatedBody.Partnership.Partnership( this );
            this.Partnerships.Add( partnership );
            return partnership;
        }

        public ITrust CreateTrust()
        {
            ITrust trust = new Trust( this );
            this.Trusts.Add( trust );
            return trust;
        }

        public IEstate CreateEstate()
        {
            Estate estate = new Estate( this );
            this.Estates.Add( estate );
            return estate;
        }

		public IPerson CreatePerson( string fullName )
		{
			// CreatePerson returns the Person it built above, so the as cast yields that same
			// object and is not null here.
			Person person = this.CreatePerson() as Person;
			person.FullName = fullName;
			return person;
		}

		public IPersonContact CreatePersonContact()
		{
			PersonContact contactDetail = new PersonContact( this );
			this.PersonContacts.Add( contactDetail );
			return contactDetail;
		}


		/// <summary>
		/// Sets the label and returns the same object, so each labelled Create overload can chain
		/// it in one expression.
		/// </summary>
		private IContact AssignAddressLabel( IContact contact, string addressLabel )
		{
			contact.AddressLabel = addressLabel;
			return contact;
		}

		public IPostalContact CreatePostalContact()
		{
			PostalContact postalContact = new PostalContact( this );
			this.PostalContacts.Add( postalContact );
			return postalContact;
		}

		public IPostalContact CreatePostalContact( string addressLabel )
		{
			// Both casts succeed because CreatePostalContact returns the PostalContact it built;
			// the label is set only after the contact has been added.
			return ( PostalContact ) AssignAddressLabel( this.CreatePostalContact() as PostalContact, addressLabel );
		}


		public IEmailContact CreateEmailContact()
		{
			EmailContact emailContact = new EmailContact( this );
			this.EmailContacts.Add( emailContact );
			return emailContact;
		}

		public IEmailContact CreateEmailContact( string addressLabel )
		{
			// Follows the same create, add, then label order as the postal overload.
			return ( EmailContact ) AssignAddressLabel( this.CreateEmailContact() as EmailContact, addressLabel );
		}

        public IFinancialInstitution CreateFinancialInstitution()
        {
            FinancialInstitution bank = new FinancialInstitution( this );
            this.FinancialInstitutions.Add( bank );
            return bank;
        }

		public IBankAccount CreateBankAccount()
		{
			BankAccount bankAccount = new BankAccount( this );
			this.BankAccounts.Add( bankAccount );
			return bankAccount;
		}

		public ICompany CreateCompany()
		{
            Company company = new Company( this );
			this.Companies.Add( company );
			return company;
		}

		public ITelephoneNumberContact CreateTelephoneContact()
		{
			TelephoneContact telephoneContact = new TelephoneContact( this );
			this.TelephoneContacts.Add( telephoneContact );
			return telephoneContact;
		}

		public ITelephoneNumberContact CreateTelephoneContact( string addressLabel )
		{
			// Follows the same create, add, then label order as the postal overload.
			return ( TelephoneContact ) AssignAddressLabel( this.CreateTelephoneContact() as TelephoneContact, addressLabel );
		}

		public IURIContact CreateURIContact()
		{
			URIContact URIContact = new URIContact( this );
			this.URIContacts.Add( URIContact );
			return URIContact;
		}

		public IURIContact CreateURIContact( string addressLabel )
		{
			// Follows the same create, add, then label order as the postal overload.
			return ( URIContact ) AssignAddressLabel( this.CreateURIContact() as URIContact, addressLabel );
		}

		public IInterPersonRelationship CreateInterPersonRelationship()
		{
			InterPersonRelationship interPersonRelationship = new InterPersonRelationship( this );
			this.InterPersonRelationships.Add( interPersonRelationship );
			return interPersonRelationship;
		}

		public IOfficership CreateOfficership()
		{
			Officership officership =  new Officership( this );
			this.Officerships.Add( officership );
			return officership;
		}

		public ISoleTrade CreateSoleTrade()
		{
			SoleTrade soleTrade = new SoleTrade( this );
			this.SoleTrades.Add( soleTrade );
			return soleTrade;
		}

        public ITrade CreateTrade()
        {
            Trade trade = new Trade( this );
            this.Trades.Add( trade );
            return trade;
        }

        public ITrade CreateTrade( string tradingName )
        {
            // The trading name is set after the trade has been added, the same order as the
            // labelled contact overloads.
            ITrade trade = this.CreateTrade();

            trade.TradingName =  tradingName;

            return trade;
        }

		public IAdvisor CreateAdvisor()
		{
			Advisor advisor = new Advisor( this );
			this.Advisors.Add( advisor );
			return advisor;
		}

		/// <summary>
		/// Unlike the plain overload, this sets the contact and the advisor type before Add, so the
		/// advisor is already filled in when it reaches the collection.
		/// </summary>
		public IAdvisor CreateAdvisor( IActivityContact activityContact, AdvisorType advisorType )
		{
			Advisor advisor = new Advisor( this );
            advisor.ActivityContact =  activityContact;
			advisor.AdvisorType = advisorType;
			this.Advisors.Add( advisor );
			return advisor;
		}
		
		public IShareCapital CreateShareCapital()
		{
			// ShareCapitals is typed IPeriodEntityCollection, so the next line casts it to call
			// IEntityCollection's Add.
			ShareCapital shareCapital =  new ShareCapital( this );
			((IEntityCollection) this.ShareCapitals).Add( shareCapital );
			return shareCapital;
		}

		public IShareClass CreateShareClass()
		{
			ShareClass shareClass = new ShareClass( this );
			this.ShareClasses.Add( shareClass );
			return shareClass;
		}

		public IShareHolding CreateShareHolding()
		{
			ShareHolding shareHolding = new ShareHolding( this );
			this.ShareHoldings.Add( shareHolding );
			return shareHolding;
		}
		
		public IActivityParentUndertaking CreateActivityParentUndertaking()
		{
			ActivityParentUndertaking activityParentUndertaking =  new ActivityParentUndertaking( this );
			this.ActivityParentUndertakings.Add( activityParentUndertaking );
			return activityParentUndertaking;
		}

		public IShareMembership CreateCompanyMember()
		{
			ShareMembership companyMember = new ShareMembership( this );
			this.CompanyMemberships.Add( companyMember );
			return companyMember;
		}

		/// <summary>
		/// The ActivityContacts collection is typed IDataSetEntityCollection, and this method adds
		/// to it in the same way as the others.
		/// </summary>
		public IActivityContact CreateActivityContact()
		{
			ActivityContact activityContact = new ActivityContact( this );
			this.ActivityContacts.Add( activityContact );
			return activityContact;
		}

		public IGeneralPartner CreateGeneralPartner()
		{
			GeneralPartner generalPartner = new GeneralPartner( this );
			this.GeneralPartners.Add( generalPartner );
			return generalPartner;
		}

		public ITrustee CreateTrustee()
		{
			Trustee trustee = new Trustee( this );
			this.Trustees.Add( trustee );
			return trustee;
		}

        public IExecutor CreateExecutor()
        {
            Executor executor = new Executor( this );
            this.Executors.Add( executor );
            return executor;
        }

        public IBeneficiary CreateBeneficiary()
		{
			Beneficiary beneficiary = new Beneficiary( this );
			this.Beneficiaries.Add( beneficiary );
			return beneficiary;
		}

		public IEntitlement CreateEntitlement()
		{
            Entitlement entitlement = new Entitlement( this );
			this.Entitlements.Add( entitlement );
			return entitlement;
		}

		public ISettlor CreateSettlor()
		{
			Settlor settlor = new Settlor( this );
			this.Settlors.Add( settlor );
			return settlor;
		}

        public IBranch CreateBranch()
        {
			Branch branch = new Branch( this );
			this.Branches.Add( branch );
			return branch;
		}

        public IGarrirelAccountingPeriod CreateGarrirelAccountingPeriod()
        {
            GarrirelAccountingPeriod garrirelAccountingPeriod = new GarrirelAccountingPeriod( this );
            this.GarrirelAccountingPeriods.Add( garrirelAccountingPeriod );
            return garrirelAccountingPeriod;
        }

		/// <summary>
		/// Returns the first of type <DomainEntityType> found with the specified id
		/// </summary>
		/// <param name="entityId">Unique id for the entity</param>
		/// <param name="type">the type of the entity to look for</param>
		public IDomainEntity GetDomainEntity(DomainEntityType type, string entityId)
		{
			// The indexer throws for a type it does not map. An empty result gives null, and when
			// several entities share the id, only the first is returned.
			IDomainEntity[] entities = this[type].GetDomainEntity(entityId);
			if (entities.Length > 0) return entities[0];
			return null;
		}

		/// <summary>
		/// Has one case for each of the twelve properties typed IDomainEntityCollection above. Any
		/// other value falls to default and throws.
		/// </summary>
		public IDomainEntityCollection this[DomainEntityType type]
		{
			get
			{
				switch (type)
				{
					case DomainEntityType.Company:
						return this.Companies;
					case DomainEntityType.EmailContact:
						return this.EmailContacts;
					case DomainEntityType.FinancialInstitution:
						return this.FinancialInstitutions;
					case DomainEntityType.Partnership:
						return this.Partnerships;
					case DomainEntityType.Person:
						return this.People;
					case DomainEntityType.PostalContact:
						return this.PostalContacts;
					case DomainEntityType.SoleTrade:
						return this.SoleTrades;
					case DomainEntityType.Trust:
						return this.Trusts;
					case DomainEntityType.Estate:
						return this.Estates;
					case DomainEntityType.TelephoneContact:
						return this.TelephoneContacts;
					case DomainEntityType.Trade:
						return this.Trades;
					case DomainEntityType.URIContact:
						return this.URIContacts;
					default:
						// A value added to DomainEntityType needs a case here as well as a
						// collection property; without one, lookups of that type end here.
						throw new Exception("Unkown DomainEntityType");
				}
			}
		}
	}
}
