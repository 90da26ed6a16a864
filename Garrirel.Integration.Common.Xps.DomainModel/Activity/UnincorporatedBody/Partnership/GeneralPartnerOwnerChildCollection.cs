using System;
using System.Collections;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership
{
    /// <summary>
    /// The general-partner rows of one owner, filtered through the named relation. The owner can be
    /// a legal or a non-legal entity, hence the two constructor pairs.
    /// </summary>
    public class GeneralPartnerOwnerChildCollection : EntityChildCollectionBase, IGeneralPartnerOwnerCollection
    {

        /// <summary>
        /// Collection constructor.
        /// </summary>
        /// <param name="parentOwner">Parent owner reference</param>
        /// <param name="childEntityTableRelationName">Related entities</param>
        public GeneralPartnerOwnerChildCollection(ILegalEntity parentOwner, string childEntityTableRelationName)
            : this(parentOwner, childEntityTableRelationName, 
            ((PracticeDataSet) ((EntityBase)parentOwner).EntityRow.Table.DataSet).GeneralPartner){}

        /// <summary>
        /// Constructs a new collection dynamically filtering on the given parent specified
        /// by the constraintRelationName
        /// </summary>
        /// <param name="parentOwner">the parent entity for the relationship</param>
        /// <param name="generalPartnerDataTable">the data table holding the collection</param>
        /// <param name="childEntityTableRelationName">the name of the relation as specified by the dataset</param>
        public GeneralPartnerOwnerChildCollection(ILegalEntity parentOwner, string childEntityTableRelationName, 
            PracticeDataSet.GeneralPartnerDataTable generalPartnerDataTable)
            : base((EntityBase)parentOwner, generalPartnerDataTable, childEntityTableRelationName) 
        {
        }
        /// <summary>
        /// Collection constructor.
        /// </summary>
        /// <param name="parentOwner">Parent owner reference</param>
        /// <param name="childEntityTableRelationName">Related entities</param>
        public GeneralPartnerOwnerChildCollection(INonLegalEntity parentOwner, string childEntityTableRelationName)
            : this(parentOwner, childEntityTableRelationName,
                 ((PracticeDataSet)((EntityBase)parentOwner).EntityRow.Table.DataSet).GeneralPartner){}

        /// <summary>
        /// Constructs a new collection dynamically filtering on the given parent specified
        /// by the constraintRelationName
        /// </summary>
        /// <param name="parentOwner">the parent entity for the relationship</param>
        /// <param name="generalPartnerDataTable">the data table holding the collection</param>
        /// <param name="childEntityTableRelationName">the name of the relation as specified by the dataset</param>
        public GeneralPartnerOwnerChildCollection(INonLegalEntity parentOwner, string childEntityTableRelationName,
            PracticeDataSet.GeneralPartnerDataTable generalPartnerDataTable)
            : base((EntityBase)parentOwner, generalPartnerDataTable, childEntityTableRelationName)
        {
        }

        /// <summary>
        /// Defines the collections entity Type
        /// </summary>
        protected override Type EntityType
        {
            get { return typeof(GeneralPartner); }
        }

        #region IGeneralPartnerOwnerCollection Members


        public void Add(IPartnership partnership)
        {
            // Zero stands for "no percentage given"; see the overload below.
            this.Add(partnership, new decimal(0));
        }

        public void Add(IPartnership partnership, decimal percentageOwned)
        {
            // Wrapping the parent's dataset puts the new row in the same dataset as the parent.
            PracticeDomain domain =
                new PracticeDomain((PracticeDataSet)this.EntityCollectionTable.DataSet);
            IGeneralPartner generalPartner = domain.CreateGeneralPartner();
            this.Add(generalPartner);
            // Zero leaves the PercentageOwned column null rather than storing 0. Both read back as
            // 0 through the getter.
            if (percentageOwned != new decimal(0))
                generalPartner.PercentageOwned = percentageOwned;
            // The partnership is set last. A null partnership leaves the Activity column null.
            generalPartner.Partnership = partnership;
        }

        public void Add(IGeneralPartner generalPartner)
        {
            // Creates no row. It re-points an existing partner at this parent: a non-legal parent's
            // id goes into the NonLegalEntity column, a legal parent's into LegalEntity.
            if (this.ParentEntity is INonLegalEntity)
                generalPartner.NonLegalOwner = (INonLegalEntity)this.ParentEntity;
            else
                generalPartner.Owner = (ILegalEntity)this.ParentEntity;
        }
        #endregion
        #region IEnumerable Members

        public new GeneralPartner[] ToArray()
        {
            // The cast succeeds only if the base returns a GeneralPartner[] at runtime.
            return (GeneralPartner[])base.ToArray();
        }

        #endregion
    }
}
