/*
 * Wraps one row of the practice data set's FinancialInstitution table as a domain entity, so each
 * stored property reads or writes a column of that row through the EntityRow cast. Getters test
 * the typed row's null flag first and substitute a default: false, 0, an empty string, MinValue or
 * MaxValue, a NotAvailable enum member, or null. Setters write straight through, so the column is
 * no longer null after any assignment. Relationship properties build a fresh collection wrapper on
 * each access, keyed by this entity and, for some, by a named data relation. When their columns
 * are empty, the period dates are derived from the Trades collection and LegalName falls back to
 * ActivityName, which ToString then returns.
 */
namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution
{
    using System;
    using DataSetFramework.BO;
    using DataSetFramework.Utility;
    using DataSets;
    using Contacts;
    using DomainModel.Activity.BodyCorporate.Company;
    using DomainModel.Tax;
    using DomainModel.Activity;
    using DomainModel.Activity.UnincorporatedBody.Partnership;
    
    /// <summary>
    /// The class declares no fields of its own; all state sits in the row handed to EntityBase, so
    /// two wrappers built over the same row see each other's changes.
    /// </summary>
    public class FinancialInstitution : EntityBase, IFinancialInstitution
    {
        #region " Constructor: "
        
        /// <summary>
        /// Creates a new row from the domain's FinancialInstitution table and chains to the row
        /// constructor, so EntityBase holds that row before the body runs; the body depends on this
        /// order because DataSetID writes through EntityRow.
        /// </summary>
        public FinancialInstitution(Garrirel.Integration.Common.Xps.DomainModel.PracticeDomain practiceDomain)
            : this(practiceDomain.DomainDataSet.FinancialInstitution.NewFinancialInstitutionRow())
        {
            // A fresh GUID string becomes this row's identity. It is the value other rows store
            // when this entity is assigned to them, as the Guarantor.Entity and
            // Officership.Officer setters do with DataSetID.
            this.DataSetID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Wraps an existing row without assigning a new identity; Guarantor and Officership use
        /// this constructor to turn related parent rows into entities.
        /// </summary>
        public FinancialInstitution(Xps.DataSets.PracticeDataSet.FinancialInstitutionRow financialInstitutionRow)
            : base(financialInstitutionRow)
        {
        }

        #endregion

        #region " Properties: "

        /// <summary>
        /// Typed view of the base row; the cast throws InvalidCastException if the base holds a row
        /// from another table. Setting it swaps the row that every property below reads and writes.
        /// </summary>
        internal Xps.DataSets.PracticeDataSet.FinancialInstitutionRow EntityRow
        {
            get
            {
                return (Xps.DataSets.PracticeDataSet.FinancialInstitutionRow)(base.EntityRow);
            }
            set
            {
                base.EntityRow = value;
            }
        }

        public override bool HasProperties
        {
            get
            {
                return true;
            }
        }
        #region " Proposed New BankAccount: "
        
        /// <summary>
        /// Matches bank accounts across the whole data set that owns this row, not only child rows:
        /// it wraps that data set in a new PracticeDomain and filters its BankAccounts by this
        /// institution's sort code. For SortCode 401234 the filter reads "SortCode=401234 AND
        /// Not(SortCode = 0)". When the sort code is null or 0, the second clause excludes every
        /// row the first could match, so no account is selected. The cast requires the owning data
        /// set to be a PracticeDataSet.
        /// </summary>
        public IBankAccount[] ClientBankAccounts
        {
            get
            {
                return ((BankAccountDomainCollection)new PracticeDomain((DataSets.PracticeDataSet)EntityRow.Table.DataSet).BankAccounts).Select("SortCode=" + SortCode.ToString() + " AND Not(SortCode = 0)");
            }
        }

        /// <summary>
        /// A null column reads as 0, which ClientBankAccounts treats as having no sort code.
        /// </summary>
        public int SortCode
        {
            get
            {
                if (!this.EntityRow.IsSortCodeNull())
                {
                    return this.EntityRow.SortCode;
                }
                return 0;
            }
            set
            {
                this.EntityRow.SortCode = value;
            }
        }
        #endregion
        /// <summary>
        /// The null test comes first because a typed row throws when a DBNull column is read
        /// directly, so a null column reads as false. HasShares, IsPublic, IsGuaranteed and the
        /// other boolean flags below follow the same pattern.
        /// </summary>
        public bool IsHoldingCompany
        {
            get
            {
                return !this.EntityRow.IsIsHoldingCompanyNull() && this.EntityRow.IsHoldingCompany;
            }
            set
            {
                this.EntityRow.IsHoldingCompany = value;
            }
        }

        public bool HasShares
        {
            get
            {
                return !this.EntityRow.IsHasSharesNull() && this.EntityRow.HasShares;
            }
            set
            {
                this.EntityRow.HasShares = value;
            }
        }

        /// <summary>
        /// Backed by the HasLimitedLiability column, so the property name and the column name
        /// differ.
        /// </summary>
        public bool IsLimited
        {
            get
            {
                return !this.EntityRow.IsHasLimitedLiabilityNull() && this.EntityRow.HasLimitedLiability;
            }
            set
            {
                this.EntityRow.HasLimitedLiability = value;
            }
        }

        public bool IsPublic
        {
            get
            {
                return !this.EntityRow.IsIsPublicNull() && this.EntityRow.IsPublic;
            }
            set
            {
                this.EntityRow.IsPublic = value;
            }
        }

        public bool IsGuaranteed
        {
            get
            {
                return !this.EntityRow.IsIsGuaranteedNull() && this.EntityRow.IsGuaranteed;
            }
            set
            {
                this.EntityRow.IsGuaranteed = value;
            }
        }
        #region native
        /// <summary>
        /// Each access constructs a new collection over this entity instead of returning a stored
        /// one, so two reads give two instances. Guarantees, Members, Contacts, Advisors, Trades
        /// and the other collection properties behave the same way.
        /// </summary>
        public ICompanyShareCapitalCollection ShareCapital
        {
            get
            {
                return new CompanyShareCapitalCollection(this);
            }
        }

        public ICompanyGuarantorCollection Guarantees
        {
            get
            {
                return new CompanyGuarantorCollection(this);
            }
        }

        /// <summary>
        /// Bound to the FinancialInstitution_Officer relation, the one Officership.Company follows
        /// back to this institution, so it covers officer rows in which this institution is the
        /// company being served.
        /// </summary>
        public IOfficershipCompanyChildCollection Officers
        {
            get
            {
                return new OfficershipCompanyChildCollection(this, "FinancialInstitution_Officer");
            }
        }

        /// <summary>
        /// Bound to the FinancialInstitution_Officership relation, the one Officership.Officer
        /// follows, so it covers rows in which this institution is itself the officer.
        /// </summary>
        public IOfficershipOfficerChildCollection Officerships
        {
            get
            {
                return new OfficershipOfficerChildCollection(this, "FinancialInstitution_Officership");
            }
        }

        public ICompanyShareMembershipCollection Members
        {
            get
            {
                return new CompanyShareMembershipCollection(this);
            }
        }

        public bool IsSection30Exempt
        {
            get
            {
                return !this.EntityRow.IsIsSection30ExemptNull() && this.EntityRow.IsSection30Exempt;
            }
            set
            {
                this.EntityRow.IsSection30Exempt = value;
            }
        }

        /// <summary>
        /// The column stores the enum member's name: the setter writes value.ToString() and the
        /// getter parses it back with Enums.StringToEnum. A null column reads as NotAvailable.
        /// </summary>
        public BusinessStatusType BusinessStatus
        {
            get
            {
                if (!this.EntityRow.IsBusinessStatusNull())
                {
                    return (BusinessStatusType)Enums.StringToEnum(typeof(BusinessStatusType), this.EntityRow.BusinessStatus);
                }
                return BusinessStatusType.NotAvailable;
            }
            set
            {
                this.EntityRow.BusinessStatus = value.ToString();
            }
        }

        /// <summary>
        /// Reports SetByImport whenever the column holds any value, including one written through
        /// the BusinessStatus setter, and Default only while it is null; the stored content is not
        /// examined.
        /// </summary>
        public ValueStatus BusinessStatus_ValueStatus
        {
            get
            {
                if (!this.EntityRow.IsBusinessStatusNull())
                {
                    return ValueStatus.SetByImport;
                }
                return ValueStatus.Default;
            }
        }

        /// <summary>
        /// Stored and parsed by member name in the same way as BusinessStatus, with NotAvailable
        /// for a null column.
        /// </summary>
        public BusinessSizeType BusinessSize
        {
            get
            {
                if (!this.EntityRow.IsBusinessSizeNull())
                {
                    return (BusinessSizeType)Enums.StringToEnum(typeof(BusinessSizeType), this.EntityRow.BusinessSize);
                }
                return BusinessSizeType.NotAvailable;
            }
            set
            {
                this.EntityRow.BusinessSize = value.ToString();
            }
        }

        /// <summary>
        /// Uses the same nullness-only test as BusinessStatus_ValueStatus.
        /// </summary>
        public ValueStatus BusinessSize_ValueStatus
        {
            get
            {
                if (!this.EntityRow.IsBusinessSizeNull())
                {
                    return ValueStatus.SetByImport;
                }
                return ValueStatus.Default;
            }
        }
        #endregion native
        #region native

        /// <summary>
        /// A null column reads as an empty string, so callers cannot tell an empty value from an
        /// unset one; the string properties further down share this.
        /// </summary>
        public string CountryOfRegistration
        {
            get
            {
                if (!this.EntityRow.IsCountryOfRegistrationNull())
                {
                    return this.EntityRow.CountryOfRegistration;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.CountryOfRegistration = value;
            }
        }

        /// <summary>
        /// A null column reads as DateTime.MinValue, which callers have to treat as not set.
        /// </summary>
        public DateTime RegistrationDate
        {
            get
            {
                if (!this.EntityRow.IsRegistrationDateNull())
                {
                    return this.EntityRow.RegistrationDate;
                }
                return DateTime.MinValue;
            }
            set
            {
                this.EntityRow.RegistrationDate = value;
            }
        }

        /// <summary>
        /// The column holds the DataSetID of a postal contact. The getter follows the typed
        /// PostalContactRow parent relation to that row and wraps it in a new PostalContact on each
        /// read.
        /// </summary>
        public IPostalContact RegisteredAddress
        {
            get
            {
                if (!this.EntityRow.IsRegisteredAddressNull())
                {
                    return new PostalContact(this.EntityRow.PostalContactRow);
                }
                return null;
            }
            set
            {
                // Storing the contact's DataSetID creates the link; a null value clears the column
                // instead of writing an empty ID.
                if (value != null)
                {
                    this.EntityRow.RegisteredAddress = value.DataSetID;
                    return;
                }
                this.EntityRow.SetRegisteredAddressNull();
            }
        }

        public string CompaniesHouseReference
        {
            get
            {
                if (!this.EntityRow.IsCompaniesHouseReferenceNull())
                {
                    return this.EntityRow.CompaniesHouseReference;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.CompaniesHouseReference = value;
            }
        }

        /// <summary>
        /// Held as an int, so 0 stands for a null column and leading zeros are not kept.
        /// </summary>
        public int RegisteredNumber
        {
            get
            {
                if (!this.EntityRow.IsRegisteredNumberNull())
                {
                    return this.EntityRow.RegisteredNumber;
                }
                return 0;
            }
            set
            {
                this.EntityRow.RegisteredNumber = value;
            }
        }

        /// <summary>
        /// As with RegisteredNumber, VATNumber and DUNSNumber, 0 serves both as the unset value and
        /// as a stored zero.
        /// </summary>
        public int CharityNumber
        {
            get
            {
                if (!this.EntityRow.IsCharityNumberNull())
                {
                    return this.EntityRow.CharityNumber;
                }
                return 0;
            }
            set
            {
                this.EntityRow.CharityNumber = value;
            }
        }

        public int VATNumber
        {
            get
            {
                if (!this.EntityRow.IsVATNumberNull())
                {
                    return this.EntityRow.VATNumber;
                }
                return 0;
            }
            set
            {
                this.EntityRow.VATNumber = value;
            }
        }
        #endregion native

        #region " Interface Properties: "
        #region " Proposed IActivity: "
        
        #region interface

        public string ActivityName
        {
            get
            {
                if (!this.EntityRow.IsActivityNameNull())
                {
                    return this.EntityRow.ActivityName;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.ActivityName = value;
            }
        }

        /// <summary>
        /// The explicit IContactableEntity.Contacts below builds the same collection type over this
        /// entity, so both views cover the same contacts.
        /// </summary>
        public IActivityActivityContactCollection Contacts
        {
            get
            {
                return new ActivityActivityContactCollection(this);
            }
        }

        #endregion interface

        #region calculated


        public int DUNSNumber
        {
            get
            {
                if (!this.EntityRow.IsDUNSNumberNull())
                {
                    return this.EntityRow.DUNSNumber;
                }
                return 0;
            }
            set
            {
                this.EntityRow.DUNSNumber = value;
            }
        }

        public string PrincipalActivity
        {
            get
            {
                if (!this.EntityRow.IsPrincipalActivityNull())
                {
                    return this.EntityRow.PrincipalActivity;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.PrincipalActivity = value;
            }
        }

        public IActivityAdvisorCollection Advisors
        {
            get
            {
                return new ActivityAdvisorCollection(this);
            }
        }

        public bool IsCharity
        {
            get
            {
                return !this.EntityRow.IsIsCharityNull() && this.EntityRow.IsCharity;
            }
            set
            {
                this.EntityRow.IsCharity = value;
            }
        }

        /// <summary>
        /// EndDate and StartDate enumerate this collection when their own columns are null.
        /// </summary>
        public IActivityTradeCollection Trades
        {
            get
            {
                return new ActivityTradeCollection(this);
            }
        }

        public IActivityBranchCollection Branches
        {
            get
            {
                return new ActivityBranchCollection(this);
            }
        }

        public IActivityActivityParentUndertakingCollection ParentUndertakings
        {
            get
            {
                return new ActivityActivityParentUndertakingCollection(this);
            }
        }
        #endregion calculated
        #endregion " Proposed IActivity: "

        #region " Proposed ILegalEntity: "


        #region native

        /// <summary>
        /// Child accounts linked through the FinancialInstitution_BankAccount relation.
        /// ClientBankAccounts instead matches accounts by sort code across the whole data set.
        /// </summary>
        public IBankAccountCollection BankAccounts
        {
            get
            {
                return new BankAccountChildCollection(this, "FinancialInstitution_BankAccount");
            }
        }

        public int NumberOfEmployees
        {
            get
            {
                if (!this.EntityRow.IsNumberOfEmployeesNull())
                {
                    return this.EntityRow.NumberOfEmployees;
                }
                return 0;
            }
            set
            {
                this.EntityRow.NumberOfEmployees = value;
            }
        }



        #endregion native

        /// <summary>
        /// Example: with LegalName null and ActivityName "Alpha", the getter returns "Alpha"; with
        /// both columns null it returns an empty string. Writing any value to LegalName ends the
        /// fallback.
        /// </summary>
        public string LegalName
        {
            get
            {
                if (!this.EntityRow.IsLegalNameNull())
                {
                    return EntityRow.LegalName;
                }

                // If not specified, use the activity name as the legal name.
                return this.ActivityName;
            }
            set
            {
                this.EntityRow.LegalName = value;
            }
        }

        /// <summary>
        /// Unlike ParentUndertakings, this is a child collection bound to the
        /// FinancialInstitution_ParentOwner relation.
        /// </summary>
        public IActivityParentUndertakingCollection ActivityUndertakings
        {
            get
            {
                return new ActivityParentUndertakingChildCollection(this, "FinancialInstitution_ParentOwner");
            }
        }

        public IGeneralPartnerOwnerCollection Partnerships
        {
            get
            {
                return new GeneralPartnerOwnerChildCollection(this, "FinancialInstitution_GeneralPartner");
            }
        }

        #endregion " Proposed ILegalEntity: "

        #region " Proposed IClientEntity: "

        public string ClientCode
        {
            get
            {
                if (!this.EntityRow.IsClientCodeNull())
                {
                    return this.EntityRow.ClientCode;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.ClientCode = value;
            }
        }

        public bool IsClient
        {
            get
            {
                return !this.EntityRow.IsIsClientNull() && this.EntityRow.IsClient;
            }
            set
            {
                this.EntityRow.IsClient = value;
            }
        }

        public string DrawerID
        {
            get
            {
                if (!this.EntityRow.IsDrawerIDNull())
                {
                    return this.EntityRow.DrawerID;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.DrawerID = value;
            }
        }

        #endregion " Proposed IClientEntity: "

        #region " Proposed IDomainEntity: "

        public string ContactFolder
        {
            get
            {
                if (!this.EntityRow.IsContactFolderNull())
                {
                    return this.EntityRow.ContactFolder;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.ContactFolder = value;
            }
        }

        public DateTime DateModified
        {
            get
            {
                if (!this.EntityRow.IsDateModifiedNull())
                {
                    return this.EntityRow.DateModified;
                }
                return DateTime.MinValue;
            }
            set
            {
                this.EntityRow.DateModified = value;
            }
        }

        public string EntityID
        {
            get
            {
                if (!this.EntityRow.IsEntityIDNull())
                {
                    return this.EntityRow.EntityID;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.EntityID = value;
            }
        }

        /// <summary>
        /// A constant that is not stored in the row, so every instance reports
        /// FinancialInstitution.
        /// </summary>
        public DomainEntityType DomainEntityType
        {
            get
            {
                return DomainEntityType.FinancialInstitution;
            }
        }
        #endregion " Proposed IDomainEntity: "

        #region " Proposed IDataSetEntity: "

        public string DataSetID
        {
            get
            {
                // Unlike the other properties there is no null fallback here. The constructor that
                // takes a practice domain sets it to a new GUID.
                return this.EntityRow.DataSetID;
            }
            set
            {
                this.EntityRow.DataSetID = value;
            }
        }

        #endregion " Proposed IDataSetEntity: "

        #region " Proposed ITaxableEntity: "

        public string UniqueTaxReference
        {
            get
            {
                if (!this.EntityRow.IsUniqueTaxReferenceNull())
                {
                    return this.EntityRow.UniqueTaxReference;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.UniqueTaxReference = value;
            }
        }

        #endregion " Proposed ITaxableEntity: "

        #region " Proposed IPeriod: "

        /// <summary>
        /// When the column is null, the end date is the latest EndDate among the Trades, and
        /// DateTime.MaxValue (an open end) when there are none. For trades ending on day 10 and day
        /// 20 the result is day 20. A stored column value always wins over the trades.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                if (this.EntityRow.IsEndDateNull())
                {
                    // Enumerating by hand lets the first trade seed the running maximum, so no
                    // sentinel starting value is needed. Every element must be a Trade, or the
                    // cast throws InvalidCastException.
                    System.Collections.IEnumerator tradeEnum = ((System.Collections.IEnumerable)Trades).GetEnumerator();
                    if (tradeEnum.MoveNext())
                    {
                        DateTime result = ((Trade)tradeEnum.Current).EndDate;
                        while (tradeEnum.MoveNext())
                        {
                            Trade trade = (Trade)tradeEnum.Current;
                            result = trade.EndDate > result ? trade.EndDate : result;
                        }

                        return result;
                    }
                    
                    return DateTime.MaxValue;
                }

                return EntityRow.EndDate;
            }
            set
            {
                EntityRow.EndDate = value;
            }
        }

        /// <summary>
        /// Mirrors EndDate: the earliest trade StartDate when the column is null, and
        /// DateTime.MinValue when there are no trades. For trades starting on day 5 and day 2 the
        /// result is day 2.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                if (this.EntityRow.IsStartDateNull())
                {
                    System.Collections.IEnumerator tradeEnum = ((System.Collections.IEnumerable)Trades).GetEnumerator();
                    if (tradeEnum.MoveNext())
                    {
                        DateTime result = ((Trade)tradeEnum.Current).StartDate;
                        while (tradeEnum.MoveNext())
                        {
                            Trade trade = (Trade)tradeEnum.Current;
                            result = trade.StartDate < result ? trade.StartDate : result;
                        }

                        return result;
                    }

                    return DateTime.MinValue;
                }

                return EntityRow.StartDate;
            }
            set
            {
                EntityRow.StartDate = value;
            }
        }

        #endregion " Proposed IPeriod: "

        #endregion " Interface Properties: "

        #endregion " Properties "

        #region " ToString: "

        /// <summary>
        /// Returns LegalName, so with both LegalName and ActivityName null it yields an empty
        /// string, not null.
        /// </summary>
        public override string  ToString()
        {
            return LegalName;
        }

        #endregion

        #region IContactableEntity Members

        /// <summary>
        /// Explicit implementation that builds the same collection type as the public Contacts,
        /// typed to the IContactableEntity contract.
        /// </summary>
        IEntityContactCollection IContactableEntity.Contacts
        {
            get { return new ActivityActivityContactCollection(this); }
        }

        #endregion

        #region IExtendedProperties Members

        /// <summary>
        /// This member and the two below forward unchanged to EntityBase's generic property
        /// methods, so calls through the IExtendedProperties interface reach the base
        /// implementation.
        /// </summary>
        T IExtendedProperties.GetProperty<T>(string propertyName)
        {
            return base.GetProperty<T>(propertyName);
        }

        void IExtendedProperties.SetProperty<T>(string propertyName, T propertyValue)
        {
            base.SetProperty<T>(propertyName, propertyValue);
        }

        bool IExtendedProperties.HasProperty<T>(string propertyName)
        {
            return base.HasProperty<T>(propertyName);
        }

        #endregion
    }
}
