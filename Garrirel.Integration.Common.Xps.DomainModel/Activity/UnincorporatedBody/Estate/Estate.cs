/*
 * Wraps one Estate row of the practice dataset as a domain entity. Most properties read or write
 * one column and give a default when the column is null: 0, an empty string, false or
 * DateTime.MinValue. Child collections (contacts, advisors, trades, bank accounts, beneficiaries,
 * executors, sole trades, partnerships) are built anew on every read and tied to this estate, and
 * some of them through a named dataset relation. If the estate's own start or end date is null,
 * the date is worked out from its trades. Branches and ParentUndertakings are not supported, and
 * reading either one throws.
 */
using System;
using System.Collections.Generic;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Tax;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate
{
    /// <summary>
    /// Summary description for Estate
    /// </summary>
   public class Estate :  EntityBase, IEstate
    { 
        /// <summary>
        /// Creates a new Estate in the domain dataset
        /// and sets it up with an identity
        /// </summary>
        /// <param name="practiceDomain">the domain to create the Estate in</param>
        public Estate(PracticeDomain practiceDomain) 
            : this(practiceDomain.DomainDataSet.Estate.NewEstateRow())
        {
            // The new row gets a fresh GUID string as its DataSetID. Executor rows point back at
            // the estate through this id, and so do the id-based links that GeneralPartner reads.
            this.DataSetID = System.Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Creates a instance for an existing entity.
        /// </summary>
        /// <param name="estateRow">The Parent row holding the persistent values</param>
        public Estate(PracticeDataSet.EstateRow estateRow) : base(estateRow) {}

        /// <summary>
        /// Typed view of the row held by EntityBase. The cast works because both constructors pass
        /// an EstateRow.
        /// </summary>
        internal PracticeDataSet.EstateRow EntityRow
        {
            get
            {
                return (PracticeDataSet.EstateRow) base.EntityRow;
            }
            set
            {
                base.EntityRow = value;
            }
        }

        /// <summary>
        /// True if this object has any entity properties e.g. external metadata
        /// </summary>
        public override bool HasProperties
        {
            // Returns true without looking at any stored values, so callers always treat an estate
            // as having extended properties.
            get { return true; }
        }
        #region IEstate Members

        public int CharityNumber
        {
            // A null column reads as 0, so through this property an unset charity number looks the
            // same as an explicit 0. VATNumber, DUNSNumber and NumberOfEmployees follow the same
            // rule.
            get { return EntityRow.IsCharityNumberNull() ? 0 : EntityRow.CharityNumber; }
            set { EntityRow.CharityNumber = value; }
        }

        public int VATNumber
        {
            get { return EntityRow.IsVATNumberNull() ? 0 : EntityRow.VATNumber; }
            set { EntityRow.VATNumber = value; }
        }

        public string ActivityName
        {
            get { return EntityRow.IsActivityNameNull() ? string.Empty : EntityRow.ActivityName; }
            set { EntityRow.ActivityName = value; }
        }

        public IActivityActivityContactCollection Contacts
        {
            // A new collection object is made on each read. Callers get nothing cached between
            // reads.
            get { return new ActivityActivityContactCollection(this); }
        }

        public int DUNSNumber
        {
            get { return EntityRow.IsDUNSNumberNull() ? 0 : EntityRow.DUNSNumber; }
            set { EntityRow.DUNSNumber = value; }
        }

        public string PrincipalActivity
        {
            get { return EntityRow.IsPrincipalActivityNull() ? string.Empty : EntityRow.PrincipalActivity; }
            set { EntityRow.PrincipalActivity = value; }
        }

        public IActivityAdvisorCollection Advisors
        {
            get { return new ActivityAdvisorCollection(this); }
        }
        #region ICharityActivity Members

        public bool IsCharity
        {
            // A null IsCharity column reads as false, so a flag that was never set counts as "not
            // a charity".
            get { return !EntityRow.IsIsCharityNull() && EntityRow.IsCharity; }
            set { EntityRow.IsCharity = value; }
        }

        #endregion




        #region ITradingActivity Members

        public IActivityTradeCollection Trades
        {
            get { return new ActivityTradeCollection(this); }
        }

        #endregion

        #region IBranchedActivity Members

        public IActivityBranchCollection Branches
        {
            // Estates have no branches. Any caller that reads this through IBranchedActivity gets
            // NotSupportedException.
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IParentActivity Members

        public IActivityActivityParentUndertakingCollection ParentUndertakings
        {
            // Parent undertakings do not apply to an estate, so reading this always throws.
            get { throw new NotSupportedException(); }
        }

        #endregion


        #endregion

        #region IFinancialInstitutionCustomer Members

        public IBankAccountCollection BankAccounts
        {
            get
            {
                // Bank accounts are the rows reached through the "Estate_BankAccount" relation.
                // The string must match a relation name in PracticeDataSet.
                return new BankAccountChildCollection(this, "Estate_BankAccount");
            }
        }

        #endregion

        #region IEmployer Members

        public int NumberOfEmployees
        {
            get { return EntityRow.IsNumberOfEmployeesNull() ? 0 : EntityRow.NumberOfEmployees; }
            set { EntityRow.NumberOfEmployees = value; }
        }

        #endregion

        #region IEntity Members

        public DateTime DateModified
        {
            // A null column reads as DateTime.MinValue, so an entity that was never stamped sorts
            // before every stamped one.
            get { return EntityRow.IsDateModifiedNull() ? System.DateTime.MinValue : EntityRow.DateModified; }
            set { EntityRow.DateModified = value; }
        }

        #endregion

        #region IDomainEntity Members

        public string EntityID
        {
            get { return EntityRow.IsEntityIDNull() ? string.Empty : EntityRow.EntityID; }
            set { EntityRow.EntityID = value; }
        }

        public DomainEntityType DomainEntityType
        {
            // Fixed type tag. It is not stored in the row.
            get { return DomainEntityType.Estate; }
        }

        #endregion

        #region IClientEntity Members

        public string ClientCode
        {
            get { return EntityRow.IsClientCodeNull() ? string.Empty : EntityRow.ClientCode; }
            set { EntityRow.ClientCode = value; }
        }

        public bool IsClient
        {
            get { return !EntityRow.IsIsClientNull() && EntityRow.IsClient; }
            set { EntityRow.IsClient = value; }
        }

        public string DrawerID
        {
            get { return EntityRow.IsDrawerIDNull() ? string.Empty : EntityRow.DrawerID; }
            set { EntityRow.DrawerID = value; }
        }

        public string ContactFolder
        {
            get { return EntityRow.IsContactFolderNull() ? string.Empty : EntityRow.ContactFolder; }
            set { EntityRow.ContactFolder = value; }
        }

        #endregion
        #region IDataSetEntity Members

        public string DataSetID
        {
            get
            {
                // Unlike the other columns, this one is read with no null default. The domain
                // constructor always sets it.
                return EntityRow.DataSetID;
            }
            set
            {
                EntityRow.DataSetID = value;
            }
        }

        #endregion
        #region ICarryOnBusiness Members

        public string UniqueTaxReference
        {
            get { return EntityRow.IsUniqueTaxReferenceNull() ? string.Empty : EntityRow.UniqueTaxReference; }
            set { EntityRow.UniqueTaxReference = value;}
        }

        #endregion

        #region IPeriod Members

        public System.DateTime EndDate
        {
            get
            {
                // With no stored end date, the end is the latest EndDate among the estate's
                // trades. For example, trades ending in year 3 and year 5 give year 5.
                if(EntityRow.IsEndDateNull())
				{
                    System.DateTime maxDate;
					// The trades are walked through the non-generic enumerator and each item is
					// cast to Trade. An item of any other type would throw InvalidCastException.
					System.Collections.IEnumerator tradeIterator = ((System.Collections.IEnumerable) this.Trades).GetEnumerator();
					if (tradeIterator.MoveNext()) 
					{
						Trade currentTrade = (Trade) tradeIterator.Current;
						maxDate = currentTrade.EndDate;
						while (tradeIterator.MoveNext()) 
						{
							currentTrade = (Trade) tradeIterator.Current;
							maxDate = currentTrade.EndDate > maxDate ? currentTrade.EndDate : maxDate;
						}
					} 
					else 
					{
						// An estate with no trades and no stored end date counts as open-ended,
						// DateTime.MaxValue.
						maxDate = System.DateTime.MaxValue;
					}
					return maxDate;
                
				}
				return EntityRow.EndDate;
            }
            set { EntityRow.EndDate = value; }
        }

        public System.DateTime StartDate
        {
            get
            {
                // With no stored start date, the start is the earliest StartDate among the trades.
                // For example, trades starting in year 2 and year 4 give year 2.
                if (EntityRow.IsStartDateNull())
				{
					// This MaxValue seed is always replaced, either by the first trade's start or
					// by MinValue when there are no trades.
					System.DateTime minDate = System.DateTime.MaxValue;
					System.Collections.IEnumerator tradeIterator = ((System.Collections.IEnumerable) this.Trades).GetEnumerator();
					if (tradeIterator.MoveNext()) 
					{ 
						Trade currentTrade = (Trade) tradeIterator.Current;
						minDate = currentTrade.StartDate;
						while (tradeIterator.MoveNext()) 
						{
							currentTrade = (Trade) tradeIterator.Current;
							minDate = currentTrade.StartDate < minDate ? currentTrade.StartDate : minDate;
						}
					} 
					else 
					{
						// With no trades, MinValue is used here and MaxValue for EndDate, so the
						// derived period covers all time.
						minDate = DateTime.MinValue;
					}
					return minDate;
                
				}
				return EntityRow.StartDate;
            }
            set { EntityRow.StartDate = value; }
        }

        #endregion

        #region IContactableEntity Members

        IEntityContactCollection IContactableEntity.Contacts
        {
            // The explicit IContactableEntity member returns the same kind of collection as the
            // public Contacts property.
            get { return new ActivityActivityContactCollection(this); }
        }

        #endregion

        /// <summary>
        /// Returns a string representation of an Estate
        /// </summary>
        public override string ToString()
        {
            // The display text is the activity name, or an empty string when that column is null.
            return ActivityName;
        }

        #region IEstate Members

        public bool HasContinuingTrust
        {
            get { return !EntityRow.IsHasContinuingTrustNull() && EntityRow.HasContinuingTrust; }
            set { EntityRow.HasContinuingTrust = value; }
        }

        public IBeneficiaryCollection Beneficiaries
        {
            // Beneficiaries and executors are reached through the "Estate_Beneficiary" and
            // "Estate_Executor" relations. ExecutorCollection.Add sets each executor's Estate to
            // this entity.
            get { return new BeneficiaryCollection(this,"Estate_Beneficiary"); }
        }

        public IExecutorCollection Executors
        {
            get { return new ExecutorCollection(this, "Estate_Executor"); }
        }

        public ISoleTradeCollection SoleTrades
        {
            get
            {
                // Sole trades in which this estate is the proprietor, reached through the
                // "Estate_Proprietor" relation.
                return new SoleTradeProprietorChildCollection(this, "Estate_Proprietor");
            }
        }

        public IGeneralPartnerOwnerCollection Partnerships
        {
            get
            {
                // Partnerships in which this estate is a general partner. When the estate is an
                // INonLegalEntity, GeneralPartnerOwnerChildCollection.Add writes its id into the
                // partner row's NonLegalEntity column.
                return new GeneralPartnerOwnerChildCollection(this, "Estate_GeneralPartner");
            }
        }
        #endregion
        #region IExtendedProperties Members

        T IExtendedProperties.GetProperty<T>(string key)
        {
            // The explicit interface members pass straight to EntityBase's generic property store.
            return base.GetProperty<T>(key);
        }

        void IExtendedProperties.SetProperty<T>(string key, T value)
        {
            base.SetProperty<T>(key, value);
        }

        bool IExtendedProperties.HasProperty<T>(string key)
        {
            return base.HasProperty<T>(key);
        }

        #endregion
    }
}
