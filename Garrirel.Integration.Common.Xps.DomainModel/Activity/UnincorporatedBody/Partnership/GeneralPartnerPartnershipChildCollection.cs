using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership
{
	/// <summary>
	/// Strongly typed child collection of GeneralPartners
	/// </summary>
	/// 	
	public class GeneralPartnerPartnershipChildCollection : EntityChildCollectionBase, IGeneralPartnerPartnershipCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GeneralPartnerPartnershipChildCollection"/> class.
		/// </summary>
		/// <param name="parentPartnership">Parent partnership.</param>
		/// <param name="childEntityTableRelationName">The name of the child entity to parent entity table relation.</param>
		public GeneralPartnerPartnershipChildCollection(IPartnership parentPartnership, string childEntityTableRelationName) : this(parentPartnership, childEntityTableRelationName, ((PracticeDataSet)(((EntityBase)(parentPartnership)).EntityRow.Table.DataSet)).GeneralPartner)
		{
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralPartnerPartnershipChildCollection"/> class.
        /// </summary>
        /// <param name="parentPartnership">Parent partnership.</param>
        /// <param name="childEntityTableRelationName">Name of the child entity to parent entity table relation.</param>
        /// <param name="generalPartnerDataTable">The general partner data table.</param>
		public GeneralPartnerPartnershipChildCollection(IPartnership parentPartnership, string childEntityTableRelationName, PracticeDataSet.GeneralPartnerDataTable generalPartnerDataTable) : base((EntityBase)parentPartnership, generalPartnerDataTable, childEntityTableRelationName)
		{
		}
		
		/// <summary>
		/// Demonstrate entity type.
		/// </summary>
		protected override System.Type EntityType
		{
			get
			{
				// Kept the same as the element type that ToArray casts the base array to.
				return typeof(Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership.GeneralPartner);
			}
		}
		
		#region IGeneralPartnerPartnershipCollection Members
		
		#region Add ILegalEntity
		/// <summary>
		/// Adds the specified legal entity.
		/// </summary>
		/// <param name="partner">The partner.</param>
		public void Add(Garrirel.Integration.Common.Xps.DomainModel.ILegalEntity partner)
		{
			// Zero means "no percentage given": the helper assigns PercentageOwned only when the
			// value is non-zero, so the new partner keeps whatever default the factory gives it.
			Add(partner, 0);
		}
		
		/// <summary>
		/// Adds the specified legal entity.
		/// </summary>
		/// <param name="partner">The partner.</param>
		/// <param name="percentageOwned">The percentage owned.</param>
		public void Add(Garrirel.Integration.Common.Xps.DomainModel.ILegalEntity partner, decimal percentageOwned)
		{
			// create a new instance of a GeneralPartner
			IGeneralPartner generalPartner = CreateNewIGeneralPartner(percentageOwned);
			// set the partner attribute of newly created IGeneralPartner
			generalPartner.Owner = partner;
		}
		
		#endregion
		
		#region Add INonLegalEntity
		/// <summary>
		/// Adds the specified non legal entity.
		/// </summary>
		/// <param name="partner">The partner.</param>
		public void Add(Garrirel.Integration.Common.Xps.DomainModel.INonLegalEntity partner)
		{
			// Same zero convention as the legal-entity overload. Only the property that takes the
			// partner differs: NonLegalOwner here, Owner there.
			Add(partner, 0);
		}
		
		/// <summary>
		/// Adds the specified non legal entity.
		/// </summary>
		/// <param name="partner">The partner.</param>
		/// <param name="percentageOwned">The percentage owned.</param>
		public void Add(Garrirel.Integration.Common.Xps.DomainModel.INonLegalEntity partner, decimal percentageOwned)
		{
			// create a new instance of a GeneralPartner
			IGeneralPartner generalPartner = CreateNewIGeneralPartner(percentageOwned);
			// set the non legal, partner attribute of newly created IGeneralPartner
			generalPartner.NonLegalOwner = partner;
		}
		
		#endregion

		#region Add IGeneralPartner
		/// <summary>
		/// Adds the specified general partner.
		/// </summary>
		/// <param name="generalPartner">The general partner.</param>
		public void Add(IGeneralPartner generalPartner)
		{
			// set the parent entity as the partnership attribute
			generalPartner.Partnership = (Partnership)base.ParentEntity;
		}
		#endregion
		
		#region Private methods
		// this method returns a new idnstance of a GeneralPartner
		private IGeneralPartner CreateNewIGeneralPartner(decimal percentageOwned)
		{
			// create a new domain class to use as a factory
			PracticeDomain domain = new PracticeDomain(((PracticeDataSet)(base.EntityCollectionTable.DataSet)));
			// The factory is given the dataset that holds this collection's table, so new partners
			// are created against that dataset.
			IGeneralPartner tmpGeneralPartner;
			
			// create a new generalPartner
			tmpGeneralPartner = domain.CreateGeneralPartner();
			// if the percentageOwned attribute is not 0 set it
			if (percentageOwned != 0)
			{
				// An explicit 0 cannot be stored through this path, because it cannot be told
				// apart from the overloads that pass no percentage.
				tmpGeneralPartner.PercentageOwned = percentageOwned;
			}
			// set the partnership as the parent partnership
			tmpGeneralPartner.Partnership = (Partnership)base.ParentEntity;
			// return the created IGeneralPartner
			return tmpGeneralPartner;
		}
		#endregion
		#endregion
		
		/// <summary>
		/// Converts the collection to a strongly typed array.
		/// </summary>
		/// <returns>Array of strongly typed GeneralPartner</returns>
		public new GeneralPartner[] ToArray()
		{
			// An array cast checks the runtime element type. It succeeds only if the base array
			// was created as GeneralPartner[] or a derived type; an object[] holding partners
			// would throw InvalidCastException.
			return (GeneralPartner[])(base.ToArray());
		}
	}
}
