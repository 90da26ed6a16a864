/*
 * Presents an advisor row of the practice dataset as an IAdvisor. The advised activity and the
 * linked activity contact are found through the dataset's parent relations on the row's Activity
 * and ActivityContact link columns, and each read builds a fresh wrapper. The contact members that
 * IActivityContact requires are passed through to that linked activity contact, so an advisor
 * holds no contact data of its own. AdvisorDomainCollection covers the whole Advisor table of a
 * dataset and uses Advisor as its wrapper type.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSetFramework.Utility;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Wraps an AdvisorRow: an activity contact that advises an activity. Contact, Person,
	/// ContactType and Position are those of the underlying ActivityContact.
	/// </summary>
	public class Advisor : EntityBase, IAdvisor
	{
		/// <summary>
		/// Creates the row through the Advisor table of the domain's dataset and gives it a fresh
		/// GUID as DataSetID, the key column that every table of the dataset carries.
		/// </summary>
		public Advisor(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.Advisor.NewAdvisorRow())
		{
			DataSetID = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Wraps an existing row as it is. Its DataSetID must already be set, or reading DataSetID
		/// throws StrongTypingException.
		/// </summary>
		public Advisor(PracticeDataSet.AdvisorRow advisorRow) : base(advisorRow) { }

		/// <summary>
		/// Hides the base EntityRow behind the typed AdvisorRow. The cast holds because both
		/// constructors build the wrapper on an AdvisorRow.
		/// </summary>
		internal new PracticeDataSet.AdvisorRow EntityRow { get { return (PracticeDataSet.AdvisorRow)base.EntityRow; } set { base.EntityRow = value; } }

		public override bool HasProperties { get { return true; } }

		/// <summary>
		/// Reads through the typed row, which throws StrongTypingException while the column is
		/// still DBNull.
		/// </summary>
		public string DataSetID { get { return EntityRow.DataSetID; } set { EntityRow.DataSetID = value; } }

		/// <summary>
		/// The advised activity. An ID that matches no activity row throws.
		/// </summary>
		public IActivity Activity
		{
			get
			{
				// A null link reads as no activity. Otherwise the six relations from
				// Company_Advisor to Estate_Advisor are tried in a fixed order, and the first
				// parent row found decides which wrapper class is returned.
				if (EntityRow.IsActivityNull()) return null;
				if (EntityRow.CompanyRow != null) return new Company(EntityRow.CompanyRow);
				if (EntityRow.FinancialInstitutionRow != null) return new FinancialInstitution(EntityRow.FinancialInstitutionRow);
				if (EntityRow.SoleTradeRow != null) return new SoleTrade(EntityRow.SoleTradeRow);
				if (EntityRow.UnincorporatedPartnershipRow != null) return new Partnership(EntityRow.UnincorporatedPartnershipRow);
				// For example, an Activity value equal to a trust row's DataSetID gets null from
				// the company, institution, sole trade and partnership lookups and reaches this
				// check.
				if (EntityRow.TrustRow != null) return new Trust(EntityRow.TrustRow);
				if (EntityRow.EstateRow != null) return new Estate(EntityRow.EstateRow);
				throw new ArgumentException("Unknown activity type, DataSetID: " + EntityRow.Activity);
			}
			// Stores only the activity's DataSetID, not its kind. Each read works the kind out
			// again from the table that holds that ID. Null clears the link.
			set { if (value != null) EntityRow.Activity = value.DataSetID; else EntityRow.SetActivityNull(); }
		}

		public IActivityContact ActivityContact
		{
			// Both a DBNull link and an ID that matches no activity contact row read as null.
			get { return EntityRow.ActivityContactRow == null ? null : new ActivityContact(EntityRow.ActivityContactRow); }
			// As with Activity, only the DataSetID is stored, and null sets the column to DBNull.
			set { if (value != null) EntityRow.ActivityContact = value.DataSetID; else EntityRow.SetActivityContactNull(); }
		}

		/// <summary>
		/// Stored as the enum name; a null column reads as the enum's zero value.
		/// </summary>
		public AdvisorType AdvisorType
		{
			get { return EntityRow.IsAdvisorTypeNull() ? new AdvisorType() : (AdvisorType)Enums.StringToEnum(typeof(AdvisorType), EntityRow.AdvisorType); }
			// Enum ToString gives the member name, or the number as text for a value that has no
			// named member. This setter never sets the column back to DBNull.
			set { EntityRow.AdvisorType = value.ToString(); }
		}

		/// <summary>
		/// These four members pass through to the linked activity contact and read as null, zero or
		/// empty when there is none. Their setters need that link in place first: with no linked
		/// row, ActivityContact is null and the assignment throws NullReferenceException.
		/// </summary>
		public IContact Contact { get { return ActivityContact == null ? null : ActivityContact.Contact; } set { ActivityContact.Contact = value; } }
		public IPerson Person { get { return ActivityContact == null ? null : ActivityContact.Person; } set { ActivityContact.Person = value; } }
		/// <summary>
		/// With no linked contact, new ContactType() gives ContactType.Unknown, its zero member.
		/// </summary>
		public ContactType ContactType { get { return ActivityContact == null ? new ContactType() : ActivityContact.ContactType; } set { ActivityContact.ContactType = value; } }
		public string Position { get { return ActivityContact == null ? string.Empty : ActivityContact.Position; } set { ActivityContact.Position = value; } }
	}

	/// <summary>
	/// Collection over the whole Advisor table. EntityType names Advisor as the wrapper type for
	/// the shared base.
	/// </summary>
	public class AdvisorDomainCollection : EntityCollectionBase
	{
		public AdvisorDomainCollection(PracticeDataSet.AdvisorDataTable advisorDataTable) : base(advisorDataTable) { }

		/// <summary>
		/// These are column names of the Advisor table, so rows sort first by the activity's
		/// DataSetID and then by the stored type name as text.
		/// </summary>
		public override string DefaultSortOrder { get { return "Activity, AdvisorType"; } }
		protected override Type EntityType { get { return typeof(Advisor); } }
	}
}
