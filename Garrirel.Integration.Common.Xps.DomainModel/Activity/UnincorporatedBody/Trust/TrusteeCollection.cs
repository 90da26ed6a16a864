using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	/// <summary>
	/// The trustees of one trust, reached through the named relation from the parent trust's row.
	/// </summary>
	public class TrusteeCollection : EntityChildCollectionBase, ITrusteeCollection
	{
		#region Constructors

		/// <summary>
		/// Public constructor to be used from parent entity Activity.Trust
		/// </summary>
		/// <param name="parentTrust">The Trust object where this collection is used</param>
		/// <param name="childEntityTableRelationName">Database table name in relation whit Trust table</param>
		/// <SeeAlso cref="Trust"/>
		public TrusteeCollection(ITrust parentTrust, string childEntityTableRelationName)
			: this(parentTrust, childEntityTableRelationName, ((PracticeDataSet) ((EntityBase) parentTrust).EntityRow.Table.DataSet).Trustee)
		{ }

		/// <summary>
		/// Public constructor to be used from parent entity Activity.Trust
		/// </summary>
		/// <param name="parentTrust">The Trust object where this collection is used</param>
		/// <param name="childEntityTableRelationName">Database table name in relation whit Trust table</param>
		/// <param name="trusteeDataTable">The child data table for this collection (used by Entity framework)</param>
		/// <SeeAlso cref="Trust"/>
		public TrusteeCollection(ITrust parentTrust, string childEntityTableRelationName, PracticeDataSet.TrusteeDataTable trusteeDataTable)
			: base((EntityBase) parentTrust, trusteeDataTable, childEntityTableRelationName)
		{ }

		#endregion // Constructors

		#region Public Properties

		/// <summary>
		/// Sets the wrapper type the base builds per child row and the element type of its arrays.
		/// </summary>
		protected override Type EntityType
		{
			get { return typeof(Trustee); }
		}
		#endregion // Public Properties

		#region Methods

		#region Add

		/// <summary>
		/// Use this method to add new records in the collection
		/// </summary>
		/// <param name="owner"></param>
		public ITrustee Add(IOwner owner)
		{
			// The trust is linked inside CreateNewTrustee before Owner is set, so the result is
			// already attached. A null owner leaves Owner null.
			ITrustee _Trustee = this.CreateNewTrustee();
			_Trustee.Owner = owner;
			return _Trustee;
		}

		/// <summary>
		/// Use this method to bring in exesting records into a collection
		/// </summary>
		/// <param name="Trustee"></param>
		public void Add(ITrustee trustee)
		{
			// Rewrites only Activity. A trustee of another trust is moved to this one, and a
			// trustee already here stays as it is.
			trustee.Trust = (Trust)this.ParentEntity;
		}

		private ITrustee CreateNewTrustee()
		{
			// Uses the collection's own data set, so the new trustee comes from the same
			// PracticeDataSet as its trust and owner.
			PracticeDomain pd = new PracticeDomain((PracticeDataSet) this.EntityCollectionTable.DataSet );
			ITrustee _trustee = pd.CreateTrustee();
			// Throws InvalidCastException when the parent entity is not a Trust.
			_trustee.Trust = (Trust)this.ParentEntity;

			return _trustee;
		}

		#endregion // Add

		/// <summary>
		/// Converts the collection to an Trustee object array
		/// </summary>
		public new Trustee[] ToArray()
		{
			// Valid only while the base builds its array as Trustee[].
			return (Trustee[])base.ToArray();
		}
		#endregion // Methods
	}
}
