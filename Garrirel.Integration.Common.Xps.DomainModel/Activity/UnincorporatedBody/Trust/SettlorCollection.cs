using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	/// <summary>
	/// The settlors of one trust, reached through the named relation from the parent trust's row.
	/// </summary>
	public class SettlorCollection : EntityChildCollectionBase, ISettlorCollection
	{
		#region Constructors

		/// <summary>
		/// Public constructor to be used from parent entity Activity.Trust
		/// </summary>
		/// <param name="parentTrust">The Trust object where this collection is used</param>
		/// <param name="childEntityTableRelationName">Database table name in relation whit Trust table</param>
		/// <SeeAlso cref="Trust"/>
		public SettlorCollection(ITrust parentTrust, string childEntityTableRelationName)
			: this(parentTrust, childEntityTableRelationName, ((PracticeDataSet) ((EntityBase) parentTrust).EntityRow.Table.DataSet).Settlor)
		{ }

		/// <summary>
		/// Public constructor to be used from parent entity Activity.Trust
		/// </summary>
		/// <param name="parentTrust">The Trust object where this collection is used</param>
		/// <param name="childEntityTableRelationName">Database table name in relation whit Trust table</param>
		/// <param name="settlorDataTable">The child data table for this collection (used by Entity framework)</param>
		/// <SeeAlso cref="Trust"/>
		public SettlorCollection(ITrust parentTrust, string childEntityTableRelationName, PracticeDataSet.SettlorDataTable settlorDataTable)
			: base((EntityBase) parentTrust, settlorDataTable, childEntityTableRelationName)
		{ }

		#endregion // Constructors

		#region Public Properties

		/// <summary>
		/// Tells the base which wrapper type to build for each child row and which element type to
		/// use for its arrays.
		/// </summary>
		protected override Type EntityType
		{
			get { return typeof(Settlor); }
		}
		#endregion // Public Properties

		#region Methods

		#region Add

		/// <summary>
		/// Use this method to add new records in the collection
		/// </summary>
		/// <param name="owner"></param>
		public ISettlor Add(IOwner owner)
		{
			// CreateNewSettlor links the trust before Owner is set, so the returned settlor
			// already belongs to this trust. A null owner leaves Owner null.
			ISettlor _Settlor = this.CreateNewSettlor();
			_Settlor.Owner = owner;
			return _Settlor;
		}

		/// <summary>
		/// Use this method to bring in exesting records into a collection
		/// </summary>
		/// <param name="Settlor"></param>
		public void Add(ISettlor settlor)
		{
			// Only the Activity column is rewritten. A settlor already on another trust is moved
			// here, and one already on this trust is unchanged.
			settlor.Trust = (Trust)this.ParentEntity;
		}

		private ISettlor CreateNewSettlor()
		{
			// Wrapping the collection's own data set makes the new settlor come from the same
			// PracticeDataSet as the trust, which the Trust and Owner lookups rely on.
			PracticeDomain pd = new PracticeDomain((PracticeDataSet) this.EntityCollectionTable.DataSet );
			ISettlor _settlor = pd.CreateSettlor();
			// The cast throws InvalidCastException if the parent entity is not a Trust.
			_settlor.Trust = (Trust)this.ParentEntity;

			return _settlor;
		}

		#endregion // Add

		/// <summary>
		/// Converts the collection to an Settlor object array
		/// </summary>
		public new Settlor[] ToArray()
		{
			// Holds only if the base array was created with Settlor as its element type.
			return (Settlor[])base.ToArray();
		}
		#endregion // Methods
	}
}
