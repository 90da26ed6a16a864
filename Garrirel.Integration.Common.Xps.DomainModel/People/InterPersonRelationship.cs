/*
 * Wraps InterPersonRelationship rows as entities that link two people, and exposes them both as a
 * whole-table collection and as a per-person child collection. Each row stores the DataSetIDs of
 * two person rows. The getters follow the typed dataset relations and build a new Person wrapper
 * on every read, while the setters write only the ID.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.People
{
	/// <summary>
	/// Wraps an InterPersonRelationshipRow, which links one person to another.
	/// </summary>
	public class InterPersonRelationship : EntityBase, IInterPersonRelationship
	{
		public InterPersonRelationship(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.InterPersonRelationship.NewInterPersonRelationshipRow())
		{
			// A fresh GUID string becomes the row's DataSetID, which the Person setters of other
			// relationships store as their link.
			EntityRow.DataSetID = Guid.NewGuid().ToString();
		}

		public InterPersonRelationship(PracticeDataSet.InterPersonRelationshipRow relationshipRow) : base(relationshipRow) { }

		internal new PracticeDataSet.InterPersonRelationshipRow EntityRow { get { return (PracticeDataSet.InterPersonRelationshipRow)base.EntityRow; } set { base.EntityRow = value; } }

		/// <summary>
		/// Only the person's DataSetID is stored; null clears the link.
		/// </summary>
		public IPerson ParentRelation
		{
			// Returns null when the relation finds no person row, for example when ParentRelation
			// is unset or names an ID with no matching row.
			get { return EntityRow.PersonRowByPerson_InterPersonRelationship == null ? null : new Person(EntityRow.PersonRowByPerson_InterPersonRelationship); }
			set { EntityRow.ParentRelation = (value == null) ? null : value.DataSetID; }
		}

		public IPerson ChildRelation
		{
			get { return EntityRow.PersonRowByPerson_ChildRelation == null ? null : new Person(EntityRow.PersonRowByPerson_ChildRelation); }
			set { EntityRow.ChildRelation = (value == null) ? null : value.DataSetID; }
		}
	}

	public class InterPersonRelationshipDomainCollection : EntityCollectionBase
	{
		public InterPersonRelationshipDomainCollection(PracticeDataSet.InterPersonRelationshipDataTable relationshipDataTable) : base(relationshipDataTable) { }

		/// <summary>
		/// Sorting by the stored parent DataSetID keeps each person's relationships together.
		/// </summary>
		public override string DefaultSortOrder { get { return "ParentRelation"; } }
		protected override Type EntityType { get { return typeof(InterPersonRelationship); } }
	}

	/// <summary>
	/// The relationships in which one person is the ParentRelation.
	/// </summary>
	public class PersonInterPersonRelationshipCollection : EntityChildCollectionBase, IPersonInterPersonRelationshipCollection
	{
		/// <summary>
		/// The person's row must belong to a PracticeDataSet, or the cast throws.
		/// </summary>
		public PersonInterPersonRelationshipCollection(Person parentPerson)
			: base(parentPerson, ((PracticeDataSet)parentPerson.EntityRow.Table.DataSet).InterPersonRelationship, "Person_InterPersonRelationship")
		{
		}

		protected override Type EntityType { get { return typeof(InterPersonRelationship); } }
	}
}
