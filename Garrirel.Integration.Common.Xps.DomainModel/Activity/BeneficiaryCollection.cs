using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using System;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Strongly typed child collection of Beneficiaries
	/// </summary>
	/// 	
	public class BeneficiaryCollection : EntityChildCollectionBase, IBeneficiaryCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BeneficiaryCollection"/> class.
		/// </summary>
		/// <param name="parentActivity">Parent activity.</param>
		/// <param name="childEntityTableRelationName">The name of the child entity to parent entity table relation.</param>
		public BeneficiaryCollection(IActivity parentActivity, string childEntityTableRelationName) : this(parentActivity, childEntityTableRelationName, ((PracticeDataSet)(((EntityBase)(parentActivity)).EntityRow.Table.DataSet)).Beneficiary)
		{
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="BeneficiaryCollection"/> class.
        /// </summary>
        /// <param name="parentActivity">Parent activity.</param>
        /// <param name="childEntityTableRelationName">Name of the child entity to parent entity table relation.</param>
        /// <param name="beneficiaryDataTable">The beneficiary data table.</param>
		public BeneficiaryCollection(IActivity parentActivity, string childEntityTableRelationName, PracticeDataSet.BeneficiaryDataTable beneficiaryDataTable) : base((EntityBase)parentActivity, beneficiaryDataTable, childEntityTableRelationName)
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
				return typeof(Garrirel.Integration.Common.Xps.DomainModel.Activity.Beneficiary);
			}
		}
		
		#region IBeneficiaryCollection Members
		#region Add IOwner
		/// <summary>
		/// Adds the specified Owner.
		/// </summary>
		/// <param name="owner">The owner.</param>
		public IBeneficiary Add(Garrirel.Integration.Common.Xps.DomainModel.IOwner owner)
		{
			// create a new beneficiary
			IBeneficiary tmpBeneficiary = CreateNewBeneficiary();
			// set the owner attribute in the beneficiary
			tmpBeneficiary.Owner = owner;
			// Activity is already set to the parent by CreateNewBeneficiary before Owner is
			// assigned. The beneficiary is returned so the caller can fill in further details,
			// unlike Add(IBeneficiary), which returns nothing.
			return tmpBeneficiary;
		}
		#endregion
		
		#region Add IBeneficiary
		/// <summary>
		/// Adds the specified beneficiary.
		/// </summary>
		/// <param name="beneficiary">The beneficiary.</param>
		public void Add(IBeneficiary beneficiary)
		{
			// here we set the parent entity as the activity attribute
			beneficiary.Activity = (IActivity)base.ParentEntity;
		}
		
		#endregion
		
		#region Private methods
		// this method returns a new idnstance of a Beneficiary
		private IBeneficiary CreateNewBeneficiary()
		{
			// create a new domain class to use as a factory
			PracticeDomain domain = new PracticeDomain(((PracticeDataSet)(base.EntityCollectionTable.DataSet)));
			// create a new beneficiary
			IBeneficiary tmpBeneficiary = domain.CreateBeneficiary();
			// set the parent activity
			tmpBeneficiary.Activity = (IActivity)base.ParentEntity;
			// return the created Beneficiary
			return tmpBeneficiary;
		}
		#endregion
		
		#endregion
		
		/// <summary>
		/// Converts the collection to a strongly typed array.
		/// </summary>
		/// <returns>Array of strongly typed Beneficiary</returns>
		public new Beneficiary[] ToArray()
		{
			// The cast succeeds only if the base array was created as Beneficiary[] or a derived
			// type. An object[] of beneficiaries would throw InvalidCastException.
			return (Beneficiary[])(base.ToArray());
		}
    }
}
