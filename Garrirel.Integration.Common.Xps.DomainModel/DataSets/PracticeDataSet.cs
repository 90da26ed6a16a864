/*
 * Builds the practice dataset from compact text specifications. Each table's columns come from a
 * space-separated list with one-letter type suffixes, and each relation comes from a spec line
 * that fans one child link column out to several parent tables. The typed table classes supply the
 * row type and a New factory, and the typed row classes wrap column access with null checks and
 * parent lookups by relation name. The constructor must add every table before it builds the
 * relations, because relations find tables and columns by name. Row members and relation names
 * have to match these specs exactly, or lookups fail at run time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Garrirel.Integration.Common.Xps.DataSets
{
	/// <summary>
	/// Typed dataset of one practice: one table per entity kind, keyed by the string DataSetID
	/// column. Each link column holds the DataSetID of its parent row; the relations carry no
	/// constraints, because one link column may point at rows of several parent tables.
	/// </summary>
	[Serializable]
	public class PracticeDataSet : DataSet
	{
		/// <summary>
		/// Shared by all six activity tables. Because it includes DateModified and EntityID, their
		/// rows can derive from ActivityRowBase and therefore from EntityRowBase.
		/// </summary>
		const string ActivityColumns = "ActivityName CharityNumber:i ClientCode ContactFolder DUNSNumber:i DateModified:d DrawerID EndDate:d EntityID IsCharity:b IsClient:b LegalName NumberOfEmployees:i PrincipalActivity StartDate:d UniqueTaxReference VATNumber:i";
		/// <summary>
		/// Company and FinancialInstitution both use this list, so both of their rows derive from
		/// CompanyRowBase. The leading space keeps BusinessSize separate from the VATNumber:i that
		/// ends ActivityColumns.
		/// </summary>
		const string CompanyColumns = ActivityColumns + " BusinessSize BusinessStatus CompaniesHouseReference CountryOfRegistration HasLimitedLiability:b HasShares:b IsGuaranteed:b IsHoldingCompany:b IsPublic:b IsSection30Exempt:b RegisteredAddress RegisteredNumber:i RegistrationDate:d SortCode:i";
		/// <summary>
		/// The trailing space lets a table append its own list directly: EntityColumns + "Address"
		/// gives "DateModified:d EntityID Address".
		/// </summary>
		const string EntityColumns = "DateModified:d EntityID ";
		/// <summary>
		/// The parent tables for links that may point at any activity. Appended to a relation spec,
		/// it yields one relation per table.
		/// </summary>
		const string ActivityTables = "Company FinancialInstitution SoleTrade UnincorporatedPartnership Trust Estate";
		/// <summary>
		/// The four contact tables, used the same way for Contact link columns.
		/// </summary>
		const string ContactTables = "PostalContact EmailContact TelephoneContact URIContact";

		/// <summary>
		/// "ChildTable.ChildColumn Suffix Parent..." gives one relation per parent table, named
		/// Parent_Suffix; "Prefix=Table" names the relation Prefix_Suffix instead.
		/// </summary>
		static readonly string[] relations = {
			"ActivityContact.Activity Contact " + ActivityTables, "ActivityContact.Person ActivityContact Person", "ActivityContact.Contact ActivityContact " + ContactTables,
			"Advisor.Activity Advisor " + ActivityTables, "Advisor.ActivityContact Advisor ActivityContact",
			"ActivityParentUndertaking.Activity ParentUndertaking Company FinancialInstitution SoleTrade UnincorporatedPartnership",
			"ActivityParentUndertaking.LegalEntity ParentOwner Company FinancialInstitution Person", "AddressLine.PostalContact AddressLine PostalContact",
			"BankAccount.Owner BankAccount " + ActivityTables + " Person", "Beneficiary.Activity Beneficiary Trust Estate", "Beneficiary.Owner Beneficiary Person Company",
			"Branch.Activity Branch Company FinancialInstitution SoleTrade UnincorporatedPartnership", "Branch.BranchAddress Branch PostalContact",
			"CompanyGuarantor.Entity Guarantor Person Company FinancialInstitution", "CompanyGuarantor.Company Guarantee Company FinancialInstitution",
			"CompanyMember.Company Member Company FinancialInstitution", "CompanyShareCapital.Company ShareCapital Company FinancialInstitution",
			"CompanyOfficer.Company Officer Company FinancialInstitution", "CompanyOfficer.Officer Officership Company FinancialInstitution Person",
			"Entitlement.Beneficiary Entitlement Beneficiary", "Executor.Activity Executor Estate", "Executor.Owner Executor Person Company",
			"FinancialInstitution.RegisteredAddress FinancialInstitution PostalContact", "GarrirelAccountingPeriod.Trade GarrirelAccountingPeriod Trade",
			"GeneralPartner.LegalEntity GeneralPartner Person Company FinancialInstitution Trust", "GeneralPartner.Activity GeneralPartner UnincorporatedPartnership",
			"GeneralPartner.NonLegalEntity GeneralPartner UnincorporatedPartnershipIsPartner=UnincorporatedPartnership Estate",
			"InterPersonRelationship.ParentRelation InterPersonRelationship Person", "InterPersonRelationship.ChildRelation ChildRelation Person",
			"PersonContact.Person PersonContact Person", "PersonContact.Contact PersonContact " + ContactTables,
			"Settlor.Activity Settlor Trust", "Settlor.Owner Settlor Person Company", "SoleTrade.Proprietor Proprietor Person Trust Estate",
			"Trade.Activity Trade Company UnincorporatedPartnership SoleTrade Trust Estate FinancialInstitution", "Trade.TradeAddress Trade PostalContact",
			"Trustee.Activity Trustee Trust", "Trustee.Owner Trustee Person Company" };

		/// <summary>
		/// Order matters here: Tables must hold every name that a relation spec mentions before the
		/// relation loop runs.
		/// </summary>
		public PracticeDataSet()
		{
			// DataSetName is also the root element name when the dataset is written as XML.
			DataSetName = "PracticeDataSet";
			// Each typed table's constructor adds DataSetID and its listed columns. The names
			// given there are the ones the typed accessors below look up.
			Tables.AddRange(new DataTable[] { new ActivityContactDataTable(), new ActivityParentUndertakingDataTable(), new AddressLineDataTable(), new AdvisorDataTable(),
				new BankAccountDataTable(), new BeneficiaryDataTable(), new BranchDataTable(), new CompanyDataTable(), new CompanyGuarantorDataTable(),
				new CompanyMemberDataTable(), new CompanyOfficerDataTable(), new CompanyShareCapitalDataTable(), new CompanyShareClassDataTable(),
				new EmailContactDataTable(), new EntitlementDataTable(), new EstateDataTable(), new ExecutorDataTable(), new FinancialInstitutionDataTable(),
				new GarrirelAccountingPeriodDataTable(), new GeneralPartnerDataTable(), new InterPersonRelationshipDataTable(), new PersonDataTable(),
				new PersonContactDataTable(), new PostalContactDataTable(), new SettlorDataTable(), new ShareHoldingDataTable(), new SoleTradeDataTable(),
				new TelephoneContactDataTable(), new TradeDataTable(), new TrustDataTable(), new TrusteeDataTable(), new URIContactDataTable(),
				new UnincorporatedPartnershipDataTable() });
			// For example, "Advisor.Activity Advisor Company FinancialInstitution" splits into the
			// child Advisor.Activity, the suffix Advisor and two parents. That gives the relations
			// Company_Advisor and FinancialInstitution_Advisor, each running from that parent's
			// DataSetID to Advisor.Activity.
			foreach (string relation in relations)
			{
				string[] part = relation.Split(' ');
				// child[0] is the child table and child[1] its link column.
				string[] child = part[0].Split('.');
				// Parent names start at index 2, after the child column and the suffix.
				for (int i = 2; i < part.Length; i++)
				{
					// A plain name splits into one element, so the relation name and the table are
					// the same. "UnincorporatedPartnershipIsPartner=UnincorporatedPartnership"
					// instead names the relation UnincorporatedPartnershipIsPartner_GeneralPartner
					// over the UnincorporatedPartnership table, which keeps it apart from
					// UnincorporatedPartnership_GeneralPartner on the Activity link.
					string[] parent = part[i].Split('=');
					// Passing false for createConstraints adds no UniqueConstraint on DataSetID
					// and no ForeignKeyConstraint, so a link value may match no row at all. A
					// relation name used twice would make Add throw DuplicateNameException, which
					// is why every suffix and parent pair must be unique.
					Relations.Add(new DataRelation(parent[0] + "_" + part[1], Tables[parent[parent.Length - 1]].Columns["DataSetID"], Tables[child[0]].Columns[child[1]], false));
				}
			}
		}

		#region Tables

		/// <summary>
		/// Each accessor looks its table up by name and casts it on every call. The names match
		/// those the table constructors pass to the base class.
		/// </summary>
		public ActivityContactDataTable ActivityContact => (ActivityContactDataTable)Tables["ActivityContact"];
		public ActivityParentUndertakingDataTable ActivityParentUndertaking => (ActivityParentUndertakingDataTable)Tables["ActivityParentUndertaking"];
		public AddressLineDataTable AddressLine => (AddressLineDataTable)Tables["AddressLine"];
		public AdvisorDataTable Advisor => (AdvisorDataTable)Tables["Advisor"];
		public BankAccountDataTable BankAccount => (BankAccountDataTable)Tables["BankAccount"];
		public BeneficiaryDataTable Beneficiary => (BeneficiaryDataTable)Tables["Beneficiary"];
		public BranchDataTable Branch => (BranchDataTable)Tables["Branch"];
		/// <summary>
		/// Company and FinancialInstitution are separate tables with the same columns, so the two
		/// kinds always need separate relations.
		/// </summary>
		public CompanyDataTable Company => (CompanyDataTable)Tables["Company"];
		public CompanyGuarantorDataTable CompanyGuarantor => (CompanyGuarantorDataTable)Tables["CompanyGuarantor"];
		public CompanyMemberDataTable CompanyMember => (CompanyMemberDataTable)Tables["CompanyMember"];
		public CompanyOfficerDataTable CompanyOfficer => (CompanyOfficerDataTable)Tables["CompanyOfficer"];
		public CompanyShareCapitalDataTable CompanyShareCapital => (CompanyShareCapitalDataTable)Tables["CompanyShareCapital"];
		public CompanyShareClassDataTable CompanyShareClass => (CompanyShareClassDataTable)Tables["CompanyShareClass"];
		public EmailContactDataTable EmailContact => (EmailContactDataTable)Tables["EmailContact"];
		public EntitlementDataTable Entitlement => (EntitlementDataTable)Tables["Entitlement"];
		public EstateDataTable Estate => (EstateDataTable)Tables["Estate"];
		public ExecutorDataTable Executor => (ExecutorDataTable)Tables["Executor"];
		public FinancialInstitutionDataTable FinancialInstitution => (FinancialInstitutionDataTable)Tables["FinancialInstitution"];
		public GarrirelAccountingPeriodDataTable GarrirelAccountingPeriod => (GarrirelAccountingPeriodDataTable)Tables["GarrirelAccountingPeriod"];
		public GeneralPartnerDataTable GeneralPartner => (GeneralPartnerDataTable)Tables["GeneralPartner"];
		public InterPersonRelationshipDataTable InterPersonRelationship => (InterPersonRelationshipDataTable)Tables["InterPersonRelationship"];
		/// <summary>
		/// Person is the parent of many owner links: officers, guarantors, partners, beneficiaries,
		/// executors, settlors, trustees and proprietors.
		/// </summary>
		public PersonDataTable Person => (PersonDataTable)Tables["Person"];
		public PersonContactDataTable PersonContact => (PersonContactDataTable)Tables["PersonContact"];
		/// <summary>
		/// PostalContact is a parent both of contact links and of the address columns of branches,
		/// trades and financial institutions.
		/// </summary>
		public PostalContactDataTable PostalContact => (PostalContactDataTable)Tables["PostalContact"];
		public SettlorDataTable Settlor => (SettlorDataTable)Tables["Settlor"];
		public ShareHoldingDataTable ShareHolding => (ShareHoldingDataTable)Tables["ShareHolding"];
		public SoleTradeDataTable SoleTrade => (SoleTradeDataTable)Tables["SoleTrade"];
		public TelephoneContactDataTable TelephoneContact => (TelephoneContactDataTable)Tables["TelephoneContact"];
		public TradeDataTable Trade => (TradeDataTable)Tables["Trade"];
		public TrustDataTable Trust => (TrustDataTable)Tables["Trust"];
		public TrusteeDataTable Trustee => (TrusteeDataTable)Tables["Trustee"];
		public URIContactDataTable URIContact => (URIContactDataTable)Tables["URIContact"];
		public UnincorporatedPartnershipDataTable UnincorporatedPartnership => (UnincorporatedPartnershipDataTable)Tables["UnincorporatedPartnership"];

		/// <summary>
		/// A table of typed rows. Columns are given as "Name[:type]" separated by spaces, where the
		/// type is i (int), d (DateTime), b (bool), m (decimal) or x (byte[]); the default is string.
		/// Every table also gets the DataSetID column first.
		/// </summary>
		public abstract class Table<TRow> : DataTable where TRow : DataRow
		{
			/// <summary>
			/// Maps the suffix letters to column types. An unknown letter makes the table
			/// constructor throw KeyNotFoundException.
			/// </summary>
			static readonly Dictionary<string, Type> types = new Dictionary<string, Type> { { "i", typeof(int) }, { "d", typeof(DateTime) }, { "b", typeof(bool) }, { "m", typeof(decimal) }, { "x", typeof(byte[]) } };

			/// <summary>
			/// Column order follows the spec string, after DataSetID.
			/// </summary>
			protected Table(string name, string columns) : base(name)
			{
				// RemoveEmptyEntries tolerates doubled or trailing spaces, and it lets an empty
				// list, as for CompanyShareClass, give a table of DataSetID alone.
				foreach (string column in ("DataSetID " + columns).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] part = column.Split(':');
					// A name without a colon becomes a string column, while "Usage:i" takes the
					// part after the colon and gives an int column.
					Columns.Add(part[0], part.Length == 1 ? typeof(string) : types[part[1]]);
				}
			}

			/// <summary>
			/// NewRow builds a detached TRow through NewRowFromBuilder. The row is not in Rows
			/// until it is added.
			/// </summary>
			protected TRow New() => (TRow)NewRow();
			protected override Type GetRowType() => typeof(TRow);
			/// <summary>
			/// The row classes have only internal constructors that take a DataRowBuilder, so
			/// reflection creates them with NonPublic binding. A row type without such a
			/// constructor would fail here at its first NewRow.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) =>
				(DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { builder }, null);
		}

		/// <summary>
		/// Activity, Contact and Person hold the DataSetIDs of parent rows, and Usage is the only
		/// int column.
		/// </summary>
		public class ActivityContactDataTable : Table<ActivityContactRow> { public ActivityContactDataTable() : base("ActivityContact", "Activity Contact ContactType Description Person Position Recipient Usage:i") { } public ActivityContactRow NewActivityContactRow() => New(); }
		/// <summary>
		/// Activity and LegalEntity are two separate links, and PercentageOwned is a decimal
		/// column.
		/// </summary>
		public class ActivityParentUndertakingDataTable : Table<ActivityParentUndertakingRow> { public ActivityParentUndertakingDataTable() : base("ActivityParentUndertaking", "Activity EndDate:d LegalEntity PercentageOwned:m StartDate:d UndertakingType") { } public ActivityParentUndertakingRow NewActivityParentUndertakingRow() => New(); }
		/// <summary>
		/// This is the only table that declares an Add method. The other factories return rows that
		/// are not yet in their tables.
		/// </summary>
		public class AddressLineDataTable : Table<AddressLineRow> { public AddressLineDataTable() : base("AddressLine", "AddressLine PostalContact") { } public AddressLineRow NewAddressLineRow() => New(); public void AddAddressLineRow(AddressLineRow row) => Rows.Add(row); }
		/// <summary>
		/// Activity and ActivityContact are link columns, and AdvisorType holds an enum member name
		/// as text.
		/// </summary>
		public class AdvisorDataTable : Table<AdvisorRow> { public AdvisorDataTable() : base("Advisor", "Activity ActivityContact AdvisorType") { } public AdvisorRow NewAdvisorRow() => New(); }
		/// <summary>
		/// Owner holds the DataSetID of an activity or person row. SortCode is the number that
		/// BankAccount.FinancialInstitution matches against institutions.
		/// </summary>
		public class BankAccountDataTable : Table<BankAccountRow> { public BankAccountDataTable() : base("BankAccount", "Owner SortCode:i") { } public BankAccountRow NewBankAccountRow() => New(); }
		public class BeneficiaryDataTable : Table<BeneficiaryRow> { public BeneficiaryDataTable() : base("Beneficiary", "Activity EndDate:d Owner StartDate:d") { } public BeneficiaryRow NewBeneficiaryRow() => New(); }
		/// <summary>
		/// BranchAddress links to a postal contact, and BranchLocationType is kept as text.
		/// </summary>
		public class BranchDataTable : Table<BranchRow> { public BranchDataTable() : base("Branch", "Activity BranchAddress BranchLocationType BranchName BranchNumber:i NumberOfEmployees:i") { } public BranchRow NewBranchRow() => New(); }
		/// <summary>
		/// Company and FinancialInstitution share CompanyColumns, so their rows have the same
		/// columns and differ only in their relations.
		/// </summary>
		public class CompanyDataTable : Table<CompanyRow> { public CompanyDataTable() : base("Company", CompanyColumns) { } public CompanyRow NewCompanyRow() => New(); }
		/// <summary>
		/// Company names the company that is guaranteed and Entity the guarantor, while Guarantee
		/// is a decimal amount.
		/// </summary>
		public class CompanyGuarantorDataTable : Table<CompanyGuarantorRow> { public CompanyGuarantorDataTable() : base("CompanyGuarantor", "Company EndDate:d Entity Guarantee:m StartDate:d") { } public CompanyGuarantorRow NewCompanyGuarantorRow() => New(); }
		public class CompanyMemberDataTable : Table<CompanyMemberRow> { public CompanyMemberDataTable() : base("CompanyMember", "Company") { } public CompanyMemberRow NewCompanyMemberRow() => New(); }
		/// <summary>
		/// Company names the company served and Officer the officeholder, and the three Is flags
		/// are bool columns.
		/// </summary>
		public class CompanyOfficerDataTable : Table<CompanyOfficerRow> { public CompanyOfficerDataTable() : base("CompanyOfficer", "CessationReason Company Description EndDate:d IsChair:b IsChiefExecutive:b IsExecutive:b Officer OfficerType StartDate:d") { } public CompanyOfficerRow NewCompanyOfficerRow() => New(); }
		public class CompanyShareCapitalDataTable : Table<CompanyShareCapitalRow> { public CompanyShareCapitalDataTable() : base("CompanyShareCapital", "Company EndDate:d StartDate:d") { } public CompanyShareCapitalRow NewCompanyShareCapitalRow() => New(); }
		/// <summary>
		/// An empty list gives a table with DataSetID only, and ShareHolding below is built the
		/// same way.
		/// </summary>
		public class CompanyShareClassDataTable : Table<CompanyShareClassRow> { public CompanyShareClassDataTable() : base("CompanyShareClass", "") { } public CompanyShareClassRow NewCompanyShareClassRow() => New(); }
		/// <summary>
		/// EntityColumns already ends in a space, so "Address" is appended without one.
		/// </summary>
		public class EmailContactDataTable : Table<EmailContactRow> { public EmailContactDataTable() : base("EmailContact", EntityColumns + "Address") { } public EmailContactRow NewEmailContactRow() => New(); }
		public class EntitlementDataTable : Table<EntitlementRow> { public EntitlementDataTable() : base("Entitlement", "Beneficiary EndDate:d Entitlement StartDate:d") { } public EntitlementRow NewEntitlementRow() => New(); }
		/// <summary>
		/// ActivityColumns has no trailing space, so extra columns join it with a leading space.
		/// </summary>
		public class EstateDataTable : Table<EstateRow> { public EstateDataTable() : base("Estate", ActivityColumns + " HasContinuingTrust:b") { } public EstateRow NewEstateRow() => New(); }
		public class ExecutorDataTable : Table<ExecutorRow> { public ExecutorDataTable() : base("Executor", "Activity EndDate:d IsPrincipal:b Owner StartDate:d") { } public ExecutorRow NewExecutorRow() => New(); }
		public class FinancialInstitutionDataTable : Table<FinancialInstitutionRow> { public FinancialInstitutionDataTable() : base("FinancialInstitution", CompanyColumns) { } public FinancialInstitutionRow NewFinancialInstitutionRow() => New(); }
		/// <summary>
		/// PackageData is a byte array column ('x'), and Trade links to a trade row.
		/// </summary>
		public class GarrirelAccountingPeriodDataTable : Table<GarrirelAccountingPeriodRow> { public GarrirelAccountingPeriodDataTable() : base("GarrirelAccountingPeriod", "EndDate:d PackageData:x StartDate:d Trade") { } public GarrirelAccountingPeriodRow NewGarrirelAccountingPeriodRow() => New(); }
		/// <summary>
		/// A partner link sits in LegalEntity or in NonLegalEntity, while Activity names the
		/// partnership itself.
		/// </summary>
		public class GeneralPartnerDataTable : Table<GeneralPartnerRow> { public GeneralPartnerDataTable() : base("GeneralPartner", "Activity CessationReason EndDate:d LegalEntity NonLegalEntity PercentageOwned:m StartDate:d Usage:i") { } public GeneralPartnerRow NewGeneralPartnerRow() => New(); }
		/// <summary>
		/// Both columns link two person rows, through different relations.
		/// </summary>
		public class InterPersonRelationshipDataTable : Table<InterPersonRelationshipRow> { public InterPersonRelationshipDataTable() : base("InterPersonRelationship", "ChildRelation ParentRelation") { } public InterPersonRelationshipRow NewInterPersonRelationshipRow() => New(); }
		/// <summary>
		/// Person rows carry EntityColumns, which lets them derive from EntityRowBase.
		/// </summary>
		public class PersonDataTable : Table<PersonRow> { public PersonDataTable() : base("Person", EntityColumns + "ClientCode DateOfBirth:d FamilyName FullName Gender GivenNames Initials MaritalStatus NINumber Nationality PreferredName Titles UniqueTaxReference") { } public PersonRow NewPersonRow() => New(); }
		public class PersonContactDataTable : Table<PersonContactRow> { public PersonContactDataTable() : base("PersonContact", "Contact ContactType Description Person") { } public PersonContactRow NewPersonContactRow() => New(); }
		public class PostalContactDataTable : Table<PostalContactRow> { public PostalContactDataTable() : base("PostalContact", EntityColumns + "Country County PostCode Town") { } public PostalContactRow NewPostalContactRow() => New(); }
		public class SettlorDataTable : Table<SettlorRow> { public SettlorDataTable() : base("Settlor", "Activity EndDate:d Owner StartDate:d") { } public SettlorRow NewSettlorRow() => New(); }
		public class ShareHoldingDataTable : Table<ShareHoldingRow> { public ShareHoldingDataTable() : base("ShareHolding", "") { } public ShareHoldingRow NewShareHoldingRow() => New(); }
		/// <summary>
		/// Proprietor may hold the DataSetID of a person, trust or estate row.
		/// </summary>
		public class SoleTradeDataTable : Table<SoleTradeRow> { public SoleTradeDataTable() : base("SoleTrade", ActivityColumns + " Proprietor") { } public SoleTradeRow NewSoleTradeRow() => New(); }
		public class TelephoneContactDataTable : Table<TelephoneContactRow> { public TelephoneContactDataTable() : base("TelephoneContact", EntityColumns + "CountryCode ExtensionNumber IsFax:b IsMobile:b NationalNumber") { } public TelephoneContactRow NewTelephoneContactRow() => New(); }
		/// <summary>
		/// Activity may link to any of the six activity tables, and TradeAddress to a postal
		/// contact.
		/// </summary>
		public class TradeDataTable : Table<TradeRow> { public TradeDataTable() : base("Trade", EntityColumns + "Activity BusinessDescription EndDate:d NumberOfEmployees:i SICDescription SICNumber:i StartDate:d TradeAddress TradingName") { } public TradeRow NewTradeRow() => New(); }
		/// <summary>
		/// Trust adds cessation and status text and an IsDisabled flag to the activity columns.
		/// </summary>
		public class TrustDataTable : Table<TrustRow> { public TrustDataTable() : base("Trust", ActivityColumns + " CessationReason IsDisabled:b TrustStatus") { } public TrustRow NewTrustRow() => New(); }
		public class TrusteeDataTable : Table<TrusteeRow> { public TrusteeDataTable() : base("Trustee", "Activity CessationReason EndDate:d IsPrincipal:b Owner StartDate:d") { } public TrusteeRow NewTrusteeRow() => New(); }
		public class URIContactDataTable : Table<URIContactRow> { public URIContactDataTable() : base("URIContact", EntityColumns + "Address") { } public URIContactRow NewURIContactRow() => New(); }
		/// <summary>
		/// Uses ActivityColumns alone, so its row type adds no members of its own.
		/// </summary>
		public class UnincorporatedPartnershipDataTable : Table<UnincorporatedPartnershipRow> { public UnincorporatedPartnershipDataTable() : base("UnincorporatedPartnership", ActivityColumns) { } public UnincorporatedPartnershipRow NewUnincorporatedPartnershipRow() => New(); }

		#endregion

		#region Rows

		/// <summary>
		/// Typed access to a row. Reading a null column through a typed property throws
		/// StrongTypingException, so check IsXxxNull first; assigning null stores DBNull.
		/// </summary>
		public abstract class Row : DataRow
		{
			/// <summary>
			/// Row objects are created only through their table's NewRowFromBuilder, which passes
			/// the builder on.
			/// </summary>
			protected Row(DataRowBuilder builder) : base(builder) { }

			/// <summary>
			/// Unboxes the stored value, so T must be exactly the column's type. Get&lt;int&gt; on
			/// an int column works, while Get&lt;long&gt; on the same column throws
			/// InvalidCastException.
			/// </summary>
			protected T Get<T>(string column)
			{
				object value = this[column];
				if (value is DBNull)
					throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.");
				return (T)value;
			}

			protected void Set(string column, object value) => this[column] = value ?? DBNull.Value;
			/// <summary>
			/// The SetXxxNull methods use this to clear a link or a value.
			/// </summary>
			protected void Null(string column) => this[column] = DBNull.Value;
			/// <summary>
			/// Looks the relation up by name on every call. GetParentRow returns null when the link
			/// column is DBNull or names no row in that parent table. The cast matches because each
			/// parent table produces its own row class.
			/// </summary>
			protected T Parent<T>(string relation) where T : DataRow => (T)GetParentRow(Table.DataSet.Relations[relation]);

			/// <summary>
			/// Every row class has this key. On a new row it stays DBNull until a value is
			/// assigned.
			/// </summary>
			public string DataSetID { get => Get<string>("DataSetID"); set => Set("DataSetID", value); }
		}

		/// <summary>
		/// Row of a domain entity: one with an external EntityID and a modification date.
		/// </summary>
		public abstract class EntityRowBase : Row
		{
			/// <summary>
			/// Base of the rows whose tables include DateModified and EntityID: the contact, person
			/// and trade rows and every activity row.
			/// </summary>
			protected EntityRowBase(DataRowBuilder builder) : base(builder) { }
			public string EntityID { get => Get<string>("EntityID"); set => Set("EntityID", value); }
			public DateTime DateModified { get => Get<DateTime>("DateModified"); set => Set("DateModified", value); }
			/// <summary>
			/// These checks let a caller choose a default before a typed read would throw.
			/// </summary>
			public bool IsEntityIDNull() => IsNull("EntityID");
			public bool IsDateModifiedNull() => IsNull("DateModified");
		}

		/// <summary>
		/// Columns shared by the company, financial institution, sole trade, partnership, trust and
		/// estate tables.
		/// </summary>
		public abstract class ActivityRowBase : EntityRowBase
		{
			/// <summary>
			/// Base for the six activity row classes, whose tables all start from ActivityColumns.
			/// </summary>
			protected ActivityRowBase(DataRowBuilder builder) : base(builder) { }
			public string ActivityName { get => Get<string>("ActivityName"); set => Set("ActivityName", value); }
			public int CharityNumber { get => Get<int>("CharityNumber"); set => Set("CharityNumber", value); }
			public string ClientCode { get => Get<string>("ClientCode"); set => Set("ClientCode", value); }
			public string ContactFolder { get => Get<string>("ContactFolder"); set => Set("ContactFolder", value); }
			public int DUNSNumber { get => Get<int>("DUNSNumber"); set => Set("DUNSNumber", value); }
			public string DrawerID { get => Get<string>("DrawerID"); set => Set("DrawerID", value); }
			/// <summary>
			/// The Company wrapper falls back to trade dates when this column or StartDate is null.
			/// </summary>
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			/// <summary>
			/// IsCharity is itself a column, so its null check is named IsIsCharityNull.
			/// </summary>
			public bool IsCharity { get => Get<bool>("IsCharity"); set => Set("IsCharity", value); }
			public bool IsClient { get => Get<bool>("IsClient"); set => Set("IsClient", value); }
			public string LegalName { get => Get<string>("LegalName"); set => Set("LegalName", value); }
			public int NumberOfEmployees { get => Get<int>("NumberOfEmployees"); set => Set("NumberOfEmployees", value); }
			public string PrincipalActivity { get => Get<string>("PrincipalActivity"); set => Set("PrincipalActivity", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public string UniqueTaxReference { get => Get<string>("UniqueTaxReference"); set => Set("UniqueTaxReference", value); }
			public int VATNumber { get => Get<int>("VATNumber"); set => Set("VATNumber", value); }
			public bool IsActivityNameNull() => IsNull("ActivityName");
			public bool IsCharityNumberNull() => IsNull("CharityNumber");
			public bool IsClientCodeNull() => IsNull("ClientCode");
			public bool IsContactFolderNull() => IsNull("ContactFolder");
			public bool IsDUNSNumberNull() => IsNull("DUNSNumber");
			public bool IsDrawerIDNull() => IsNull("DrawerID");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsIsCharityNull() => IsNull("IsCharity");
			public bool IsIsClientNull() => IsNull("IsClient");
			public bool IsLegalNameNull() => IsNull("LegalName");
			public bool IsNumberOfEmployeesNull() => IsNull("NumberOfEmployees");
			public bool IsPrincipalActivityNull() => IsNull("PrincipalActivity");
			public bool IsStartDateNull() => IsNull("StartDate");
			public bool IsUniqueTaxReferenceNull() => IsNull("UniqueTaxReference");
			public bool IsVATNumberNull() => IsNull("VATNumber");
		}

		/// <summary>
		/// Columns shared by the company and financial institution tables.
		/// </summary>
		public abstract class CompanyRowBase : ActivityRowBase
		{
			/// <summary>
			/// Company and financial institution rows differ only in the registered address lookup
			/// that FinancialInstitutionRow adds.
			/// </summary>
			protected CompanyRowBase(DataRowBuilder builder) : base(builder) { }
			public string BusinessSize { get => Get<string>("BusinessSize"); set => Set("BusinessSize", value); }
			public string BusinessStatus { get => Get<string>("BusinessStatus"); set => Set("BusinessStatus", value); }
			public string CompaniesHouseReference { get => Get<string>("CompaniesHouseReference"); set => Set("CompaniesHouseReference", value); }
			public string CountryOfRegistration { get => Get<string>("CountryOfRegistration"); set => Set("CountryOfRegistration", value); }
			public bool HasLimitedLiability { get => Get<bool>("HasLimitedLiability"); set => Set("HasLimitedLiability", value); }
			public bool HasShares { get => Get<bool>("HasShares"); set => Set("HasShares", value); }
			public bool IsGuaranteed { get => Get<bool>("IsGuaranteed"); set => Set("IsGuaranteed", value); }
			public bool IsHoldingCompany { get => Get<bool>("IsHoldingCompany"); set => Set("IsHoldingCompany", value); }
			public bool IsPublic { get => Get<bool>("IsPublic"); set => Set("IsPublic", value); }
			public bool IsSection30Exempt { get => Get<bool>("IsSection30Exempt"); set => Set("IsSection30Exempt", value); }
			/// <summary>
			/// Holds a postal contact's DataSetID. Only the FinancialInstitution table has a
			/// relation over this column.
			/// </summary>
			public string RegisteredAddress { get => Get<string>("RegisteredAddress"); set => Set("RegisteredAddress", value); }
			public int RegisteredNumber { get => Get<int>("RegisteredNumber"); set => Set("RegisteredNumber", value); }
			public DateTime RegistrationDate { get => Get<DateTime>("RegistrationDate"); set => Set("RegistrationDate", value); }
			/// <summary>
			/// Present on both tables. BankAccount.FinancialInstitution selects institutions by
			/// this value.
			/// </summary>
			public int SortCode { get => Get<int>("SortCode"); set => Set("SortCode", value); }
			public bool IsBusinessSizeNull() => IsNull("BusinessSize");
			public bool IsBusinessStatusNull() => IsNull("BusinessStatus");
			public bool IsCompaniesHouseReferenceNull() => IsNull("CompaniesHouseReference");
			public bool IsCountryOfRegistrationNull() => IsNull("CountryOfRegistration");
			public bool IsHasLimitedLiabilityNull() => IsNull("HasLimitedLiability");
			public bool IsHasSharesNull() => IsNull("HasShares");
			public bool IsIsGuaranteedNull() => IsNull("IsGuaranteed");
			public bool IsIsHoldingCompanyNull() => IsNull("IsHoldingCompany");
			public bool IsIsPublicNull() => IsNull("IsPublic");
			public bool IsIsSection30ExemptNull() => IsNull("IsSection30Exempt");
			public bool IsRegisteredAddressNull() => IsNull("RegisteredAddress");
			public bool IsRegisteredNumberNull() => IsNull("RegisteredNumber");
			public bool IsRegistrationDateNull() => IsNull("RegistrationDate");
			public bool IsSortCodeNull() => IsNull("SortCode");
			/// <summary>
			/// RegisteredAddress is the only column here that has a SetXxxNull method.
			/// </summary>
			public void SetRegisteredAddressNull() => Null("RegisteredAddress");
		}

		/// <summary>
		/// Joins an activity (Activity), an optional person (Person) and a contact record
		/// (Contact), together with role and position text.
		/// </summary>
		public class ActivityContactRow : Row
		{
			internal ActivityContactRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// Holds an activity's DataSetID. The row does not record which table holds that ID, so
			/// the parent lookups below work it out.
			/// </summary>
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
			public string ContactType { get => Get<string>("ContactType"); set => Set("ContactType", value); }
			public string Description { get => Get<string>("Description"); set => Set("Description", value); }
			public string Person { get => Get<string>("Person"); set => Set("Person", value); }
			public string Position { get => Get<string>("Position"); set => Set("Position", value); }
			public string Recipient { get => Get<string>("Recipient"); set => Set("Recipient", value); }
			/// <summary>
			/// An int column: reading it while null throws StrongTypingException.
			/// </summary>
			public int Usage { get => Get<int>("Usage"); set => Set("Usage", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsContactNull() => IsNull("Contact");
			public bool IsContactTypeNull() => IsNull("ContactType");
			public bool IsDescriptionNull() => IsNull("Description");
			public bool IsPersonNull() => IsNull("Person");
			public bool IsPositionNull() => IsNull("Position");
			public bool IsRecipientNull() => IsNull("Recipient");
			public bool IsUsageNull() => IsNull("Usage");
			/// <summary>
			/// Clearing the link makes every activity parent lookup below return null.
			/// </summary>
			public void SetActivityNull() => Null("Activity");
			public void SetContactNull() => Null("Contact");
			public void SetPersonNull() => Null("Person");
			/// <summary>
			/// These six lookups all read the Activity column. Each returns null when its table has
			/// no row with that ID, so testing them in turn finds the activity's kind.
			/// </summary>
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Contact");
			public FinancialInstitutionRow FinancialInstitutionRow => Parent<FinancialInstitutionRow>("FinancialInstitution_Contact");
			public SoleTradeRow SoleTradeRow => Parent<SoleTradeRow>("SoleTrade_Contact");
			public UnincorporatedPartnershipRow UnincorporatedPartnershipRow => Parent<UnincorporatedPartnershipRow>("UnincorporatedPartnership_Contact");
			public TrustRow TrustRow => Parent<TrustRow>("Trust_Contact");
			public EstateRow EstateRow => Parent<EstateRow>("Estate_Contact");
			/// <summary>
			/// Reads the Person column through Person_ActivityContact.
			/// </summary>
			public PersonRow PersonRow => Parent<PersonRow>("Person_ActivityContact");
			/// <summary>
			/// The four contact lookups read the Contact column, and only the table that holds the
			/// ID returns a row.
			/// </summary>
			public PostalContactRow PostalContactRow => Parent<PostalContactRow>("PostalContact_ActivityContact");
			public EmailContactRow EmailContactRow => Parent<EmailContactRow>("EmailContact_ActivityContact");
			public TelephoneContactRow TelephoneContactRow => Parent<TelephoneContactRow>("TelephoneContact_ActivityContact");
			public URIContactRow URIContactRow => Parent<URIContactRow>("URIContact_ActivityContact");
		}

		/// <summary>
		/// Activity and LegalEntity are separate links. Company and FinancialInstitution rows can
		/// be parents through either one, hence the two ByX members for each of them.
		/// </summary>
		public class ActivityParentUndertakingRow : Row
		{
			internal ActivityParentUndertakingRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public string LegalEntity { get => Get<string>("LegalEntity"); set => Set("LegalEntity", value); }
			/// <summary>
			/// A decimal column ('m'), so T is decimal.
			/// </summary>
			public decimal PercentageOwned { get => Get<decimal>("PercentageOwned"); set => Set("PercentageOwned", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public string UndertakingType { get => Get<string>("UndertakingType"); set => Set("UndertakingType", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsLegalEntityNull() => IsNull("LegalEntity");
			public bool IsPercentageOwnedNull() => IsNull("PercentageOwned");
			public bool IsStartDateNull() => IsNull("StartDate");
			public bool IsUndertakingTypeNull() => IsNull("UndertakingType");
			public void SetActivityNull() => Null("Activity");
			public void SetLegalEntityNull() => Null("LegalEntity");
			/// <summary>
			/// The ParentUndertaking relations read Activity, and the ParentOwner relations read
			/// LegalEntity.
			/// </summary>
			public CompanyRow CompanyRowByCompany_ParentUndertaking => Parent<CompanyRow>("Company_ParentUndertaking");
			public CompanyRow CompanyRowByCompany_ParentOwner => Parent<CompanyRow>("Company_ParentOwner");
			public FinancialInstitutionRow FinancialInstitutionRowByFinancialInstitution_ParentUndertaking => Parent<FinancialInstitutionRow>("FinancialInstitution_ParentUndertaking");
			public FinancialInstitutionRow FinancialInstitutionRowByFinancialInstitution_ParentOwner => Parent<FinancialInstitutionRow>("FinancialInstitution_ParentOwner");
			public SoleTradeRow SoleTradeRow => Parent<SoleTradeRow>("SoleTrade_ParentUndertaking");
			public UnincorporatedPartnershipRow UnincorporatedPartnershipRow => Parent<UnincorporatedPartnershipRow>("UnincorporatedPartnership_ParentUndertaking");
			/// <summary>
			/// A person can be a parent only through LegalEntity.
			/// </summary>
			public PersonRow PersonRow => Parent<PersonRow>("Person_ParentOwner");
		}

		public class AddressLineRow : Row
		{
			internal AddressLineRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// Reads the AddressLine column, which holds the text of one line.
			/// </summary>
			public string AddressLine_Column { get => Get<string>("AddressLine"); set => Set("AddressLine", value); }
			public bool IsAddressLine_ColumnNull() => IsNull("AddressLine");
			/// <summary>
			/// The setter uses SetParentRow, which copies the postal contact's DataSetID into this
			/// row's PostalContact column.
			/// </summary>
			public PostalContactRow PostalContactRow { get => Parent<PostalContactRow>("PostalContact_AddressLine"); set => SetParentRow(value, Table.DataSet.Relations["PostalContact_AddressLine"]); }
		}

		public class AdvisorRow : Row
		{
			internal AdvisorRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public string ActivityContact { get => Get<string>("ActivityContact"); set => Set("ActivityContact", value); }
			/// <summary>
			/// Kept as text; the Advisor wrapper converts it to and from AdvisorType.
			/// </summary>
			public string AdvisorType { get => Get<string>("AdvisorType"); set => Set("AdvisorType", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsAdvisorTypeNull() => IsNull("AdvisorType");
			public void SetActivityNull() => Null("Activity");
			public void SetActivityContactNull() => Null("ActivityContact");
			/// <summary>
			/// ActivityContact_Advisor reads the ActivityContact column, while the six lookups
			/// below read Activity and back Advisor.Activity.
			/// </summary>
			public ActivityContactRow ActivityContactRow => Parent<ActivityContactRow>("ActivityContact_Advisor");
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Advisor");
			public FinancialInstitutionRow FinancialInstitutionRow => Parent<FinancialInstitutionRow>("FinancialInstitution_Advisor");
			public SoleTradeRow SoleTradeRow => Parent<SoleTradeRow>("SoleTrade_Advisor");
			public UnincorporatedPartnershipRow UnincorporatedPartnershipRow => Parent<UnincorporatedPartnershipRow>("UnincorporatedPartnership_Advisor");
			public TrustRow TrustRow => Parent<TrustRow>("Trust_Advisor");
			public EstateRow EstateRow => Parent<EstateRow>("Estate_Advisor");
		}

		/// <summary>
		/// The Owner link column has no typed member here. BankAccountChildCollection.Add writes it
		/// through the row indexer, and the relations read it.
		/// </summary>
		public class BankAccountRow : Row
		{
			internal BankAccountRow(DataRowBuilder builder) : base(builder) { }
			public int SortCode { get => Get<int>("SortCode"); set => Set("SortCode", value); }
			public bool IsSortCodeNull() => IsNull("SortCode");
		}

		/// <summary>
		/// Activity links to a trust or an estate, and Owner to a person or a company.
		/// </summary>
		public class BeneficiaryRow : Row
		{
			internal BeneficiaryRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public string Owner { get => Get<string>("Owner"); set => Set("Owner", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsOwnerNull() => IsNull("Owner");
			public bool IsStartDateNull() => IsNull("StartDate");
			public void SetActivityNull() => Null("Activity");
			public void SetOwnerNull() => Null("Owner");
			/// <summary>
			/// The trust and estate lookups read Activity, and the person and company lookups read
			/// Owner.
			/// </summary>
			public TrustRow TrustRow => Parent<TrustRow>("Trust_Beneficiary");
			public EstateRow EstateRow => Parent<EstateRow>("Estate_Beneficiary");
			public PersonRow PersonRow => Parent<PersonRow>("Person_Beneficiary");
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Beneficiary");
		}

		/// <summary>
		/// Activity links to one of four activity tables, and BranchAddress to a postal contact.
		/// </summary>
		public class BranchRow : Row
		{
			internal BranchRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public string BranchAddress { get => Get<string>("BranchAddress"); set => Set("BranchAddress", value); }
			public string BranchLocationType { get => Get<string>("BranchLocationType"); set => Set("BranchLocationType", value); }
			public string BranchName { get => Get<string>("BranchName"); set => Set("BranchName", value); }
			public int BranchNumber { get => Get<int>("BranchNumber"); set => Set("BranchNumber", value); }
			public int NumberOfEmployees { get => Get<int>("NumberOfEmployees"); set => Set("NumberOfEmployees", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsBranchAddressNull() => IsNull("BranchAddress");
			public bool IsBranchLocationTypeNull() => IsNull("BranchLocationType");
			public bool IsBranchNameNull() => IsNull("BranchName");
			public bool IsBranchNumberNull() => IsNull("BranchNumber");
			public bool IsNumberOfEmployeesNull() => IsNull("NumberOfEmployees");
			public void SetActivityNull() => Null("Activity");
			public void SetBranchAddressNull() => Null("BranchAddress");
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Branch");
			public FinancialInstitutionRow FinancialInstitutionRow => Parent<FinancialInstitutionRow>("FinancialInstitution_Branch");
			public SoleTradeRow SoleTradeRow => Parent<SoleTradeRow>("SoleTrade_Branch");
			public UnincorporatedPartnershipRow UnincorporatedPartnershipRow => Parent<UnincorporatedPartnershipRow>("UnincorporatedPartnership_Branch");
			/// <summary>
			/// Reads BranchAddress through PostalContact_Branch.
			/// </summary>
			public PostalContactRow PostalContactRow => Parent<PostalContactRow>("PostalContact_Branch");
		}

		/// <summary>
		/// Every member comes from CompanyRowBase.
		/// </summary>
		public class CompanyRow : CompanyRowBase { internal CompanyRow(DataRowBuilder builder) : base(builder) { } }

		/// <summary>
		/// Entity, the guarantor, may be a person, a company or an institution. Company, the
		/// guaranteed side, may be a company or an institution.
		/// </summary>
		public class CompanyGuarantorRow : Row
		{
			internal CompanyGuarantorRow(DataRowBuilder builder) : base(builder) { }
			public string Company { get => Get<string>("Company"); set => Set("Company", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public string Entity { get => Get<string>("Entity"); set => Set("Entity", value); }
			/// <summary>
			/// A decimal amount column.
			/// </summary>
			public decimal Guarantee { get => Get<decimal>("Guarantee"); set => Set("Guarantee", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public bool IsCompanyNull() => IsNull("Company");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsEntityNull() => IsNull("Entity");
			public bool IsGuaranteeNull() => IsNull("Guarantee");
			public bool IsStartDateNull() => IsNull("StartDate");
			public void SetCompanyNull() => Null("Company");
			public void SetEntityNull() => Null("Entity");
			public PersonRow PersonRow => Parent<PersonRow>("Person_Guarantor");
			/// <summary>
			/// ByCompany_Guarantor reads Entity and ByCompany_Guarantee reads Company. The
			/// institution pair follows the same rule.
			/// </summary>
			public CompanyRow CompanyRowByCompany_Guarantor => Parent<CompanyRow>("Company_Guarantor");
			public CompanyRow CompanyRowByCompany_Guarantee => Parent<CompanyRow>("Company_Guarantee");
			public FinancialInstitutionRow FinancialInstitutionRowByFinancialInstitution_Guarantor => Parent<FinancialInstitutionRow>("FinancialInstitution_Guarantor");
			public FinancialInstitutionRow FinancialInstitutionRowByFinancialInstitution_Guarantee => Parent<FinancialInstitutionRow>("FinancialInstitution_Guarantee");
		}

		/// <summary>
		/// The CompanyMember table's only link is Company, which CompanyShareMembershipCollection
		/// reads through a relation.
		/// </summary>
		public class CompanyMemberRow : Row { internal CompanyMemberRow(DataRowBuilder builder) : base(builder) { } }

		/// <summary>
		/// Company names the company served, and Officer the officeholder, which may be a person, a
		/// company or an institution.
		/// </summary>
		public class CompanyOfficerRow : Row
		{
			internal CompanyOfficerRow(DataRowBuilder builder) : base(builder) { }
			public string CessationReason { get => Get<string>("CessationReason"); set => Set("CessationReason", value); }
			public string Company { get => Get<string>("Company"); set => Set("Company", value); }
			public string Description { get => Get<string>("Description"); set => Set("Description", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public bool IsChair { get => Get<bool>("IsChair"); set => Set("IsChair", value); }
			public bool IsChiefExecutive { get => Get<bool>("IsChiefExecutive"); set => Set("IsChiefExecutive", value); }
			public bool IsExecutive { get => Get<bool>("IsExecutive"); set => Set("IsExecutive", value); }
			public string Officer { get => Get<string>("Officer"); set => Set("Officer", value); }
			public string OfficerType { get => Get<string>("OfficerType"); set => Set("OfficerType", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public bool IsCessationReasonNull() => IsNull("CessationReason");
			public bool IsCompanyNull() => IsNull("Company");
			public bool IsDescriptionNull() => IsNull("Description");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsIsChairNull() => IsNull("IsChair");
			public bool IsIsChiefExecutiveNull() => IsNull("IsChiefExecutive");
			public bool IsIsExecutiveNull() => IsNull("IsExecutive");
			public bool IsOfficerNull() => IsNull("Officer");
			public bool IsOfficerTypeNull() => IsNull("OfficerType");
			public bool IsStartDateNull() => IsNull("StartDate");
			public void SetCompanyNull() => Null("Company");
			public void SetOfficerNull() => Null("Officer");
			/// <summary>
			/// The _Officer relations read Company, and the _Officership relations read Officer.
			/// </summary>
			public CompanyRow CompanyRowByCompany_Officer => Parent<CompanyRow>("Company_Officer");
			public CompanyRow CompanyRowByCompany_Officership => Parent<CompanyRow>("Company_Officership");
			public FinancialInstitutionRow FinancialInstitutionRowByFinancialInstitution_Officer => Parent<FinancialInstitutionRow>("FinancialInstitution_Officer");
			public FinancialInstitutionRow FinancialInstitutionRowByFinancialInstitution_Officership => Parent<FinancialInstitutionRow>("FinancialInstitution_Officership");
			/// <summary>
			/// A person can be a parent only as the officer.
			/// </summary>
			public PersonRow PersonRow => Parent<PersonRow>("Person_Officership");
		}

		/// <summary>
		/// These row types have no typed members beyond DataSetID. Their other columns can be
		/// reached through the row's string indexer.
		/// </summary>
		public class CompanyShareCapitalRow : Row { internal CompanyShareCapitalRow(DataRowBuilder builder) : base(builder) { } }
		public class CompanyShareClassRow : Row { internal CompanyShareClassRow(DataRowBuilder builder) : base(builder) { } }

		/// <summary>
		/// Email rows carry EntityColumns, which is why they derive from EntityRowBase.
		/// </summary>
		public class EmailContactRow : EntityRowBase
		{
			internal EmailContactRow(DataRowBuilder builder) : base(builder) { }
			public string Address { get => Get<string>("Address"); set => Set("Address", value); }
		}

		/// <summary>
		/// Beneficiary links to a BeneficiaryRow through Beneficiary_Entitlement.
		/// </summary>
		public class EntitlementRow : Row
		{
			internal EntitlementRow(DataRowBuilder builder) : base(builder) { }
			public string Beneficiary { get => Get<string>("Beneficiary"); set => Set("Beneficiary", value); }
			/// <summary>
			/// The Entitlement column shares its table's name and holds text.
			/// </summary>
			public string Entitlement { get => Get<string>("Entitlement"); set => Set("Entitlement", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public bool IsBeneficiaryNull() => IsNull("Beneficiary");
			public bool IsEntitlementNull() => IsNull("Entitlement");
			public bool IsStartDateNull() => IsNull("StartDate");
			public void SetBeneficiaryNull() => Null("Beneficiary");
			public BeneficiaryRow BeneficiaryRow => Parent<BeneficiaryRow>("Beneficiary_Entitlement");
		}

		/// <summary>
		/// Estate rows add HasContinuingTrust to the activity columns.
		/// </summary>
		public class EstateRow : ActivityRowBase
		{
			internal EstateRow(DataRowBuilder builder) : base(builder) { }
			public bool HasContinuingTrust { get => Get<bool>("HasContinuingTrust"); set => Set("HasContinuingTrust", value); }
			public bool IsHasContinuingTrustNull() => IsNull("HasContinuingTrust");
		}

		/// <summary>
		/// Activity links to an estate, and Owner to a person or a company.
		/// </summary>
		public class ExecutorRow : Row
		{
			internal ExecutorRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public bool IsPrincipal { get => Get<bool>("IsPrincipal"); set => Set("IsPrincipal", value); }
			public string Owner { get => Get<string>("Owner"); set => Set("Owner", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsIsPrincipalNull() => IsNull("IsPrincipal");
			public bool IsOwnerNull() => IsNull("Owner");
			public bool IsStartDateNull() => IsNull("StartDate");
			public void SetActivityNull() => Null("Activity");
			public void SetOwnerNull() => Null("Owner");
			public EstateRow EstateRow => Parent<EstateRow>("Estate_Executor");
			public PersonRow PersonRow => Parent<PersonRow>("Person_Executor");
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Executor");
		}

		/// <summary>
		/// The registered address lookup uses PostalContact_FinancialInstitution over the
		/// RegisteredAddress column.
		/// </summary>
		public class FinancialInstitutionRow : CompanyRowBase
		{
			internal FinancialInstitutionRow(DataRowBuilder builder) : base(builder) { }
			public PostalContactRow PostalContactRow => Parent<PostalContactRow>("PostalContact_FinancialInstitution");
		}

		/// <summary>
		/// One accounting period of a trade, with its package data stored as a byte array.
		/// </summary>
		public class GarrirelAccountingPeriodRow : Row
		{
			internal GarrirelAccountingPeriodRow(DataRowBuilder builder) : base(builder) { }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public byte[] PackageData { get => Get<byte[]>("PackageData"); set => Set("PackageData", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			/// <summary>
			/// Holds a trade's DataSetID, which TradeRow below resolves.
			/// </summary>
			public string Trade { get => Get<string>("Trade"); set => Set("Trade", value); }
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsPackageDataNull() => IsNull("PackageData");
			public bool IsStartDateNull() => IsNull("StartDate");
			public bool IsTradeNull() => IsNull("Trade");
			public void SetTradeNull() => Null("Trade");
			public TradeRow TradeRow => Parent<TradeRow>("Trade_GarrirelAccountingPeriod");
		}

		/// <summary>
		/// Three links: Activity is the partnership, LegalEntity a legal partner, and
		/// NonLegalEntity a partnership or estate acting as partner.
		/// </summary>
		public class GeneralPartnerRow : Row
		{
			internal GeneralPartnerRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public string CessationReason { get => Get<string>("CessationReason"); set => Set("CessationReason", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public string LegalEntity { get => Get<string>("LegalEntity"); set => Set("LegalEntity", value); }
			public string NonLegalEntity { get => Get<string>("NonLegalEntity"); set => Set("NonLegalEntity", value); }
			/// <summary>
			/// A decimal column, so reading it while null throws StrongTypingException.
			/// </summary>
			public decimal PercentageOwned { get => Get<decimal>("PercentageOwned"); set => Set("PercentageOwned", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public int Usage { get => Get<int>("Usage"); set => Set("Usage", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsCessationReasonNull() => IsNull("CessationReason");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsLegalEntityNull() => IsNull("LegalEntity");
			public bool IsNonLegalEntityNull() => IsNull("NonLegalEntity");
			public bool IsPercentageOwnedNull() => IsNull("PercentageOwned");
			public bool IsStartDateNull() => IsNull("StartDate");
			public bool IsUsageNull() => IsNull("Usage");
			public void SetActivityNull() => Null("Activity");
			public void SetLegalEntityNull() => Null("LegalEntity");
			public void SetNonLegalEntityNull() => Null("NonLegalEntity");
			/// <summary>
			/// Person, company, institution and trust lookups read LegalEntity.
			/// </summary>
			public PersonRow PersonRow => Parent<PersonRow>("Person_GeneralPartner");
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_GeneralPartner");
			public FinancialInstitutionRow FinancialInstitutionRow => Parent<FinancialInstitutionRow>("FinancialInstitution_GeneralPartner");
			public TrustRow TrustRow => Parent<TrustRow>("Trust_GeneralPartner");
			/// <summary>
			/// Reads NonLegalEntity. Estate appears in no other GeneralPartner relation.
			/// </summary>
			public EstateRow EstateRow => Parent<EstateRow>("Estate_GeneralPartner");
			/// <summary>
			/// The IsPartner relation reads NonLegalEntity, for a partnership acting as partner.
			/// UnincorporatedPartnership_GeneralPartner reads Activity, the partnership itself.
			/// </summary>
			public UnincorporatedPartnershipRow UnincorporatedPartnershipRowByUnincorporatedPartnershipIsPartner_GeneralPartner => Parent<UnincorporatedPartnershipRow>("UnincorporatedPartnershipIsPartner_GeneralPartner");
			public UnincorporatedPartnershipRow UnincorporatedPartnershipRowByUnincorporatedPartnership_GeneralPartner => Parent<UnincorporatedPartnershipRow>("UnincorporatedPartnership_GeneralPartner");
		}

		/// <summary>
		/// Person_InterPersonRelationship reads ParentRelation and Person_ChildRelation reads
		/// ChildRelation, and both link to people.
		/// </summary>
		public class InterPersonRelationshipRow : Row
		{
			internal InterPersonRelationshipRow(DataRowBuilder builder) : base(builder) { }
			public string ChildRelation { get => Get<string>("ChildRelation"); set => Set("ChildRelation", value); }
			public string ParentRelation { get => Get<string>("ParentRelation"); set => Set("ParentRelation", value); }
			public PersonRow PersonRowByPerson_ChildRelation => Parent<PersonRow>("Person_ChildRelation");
			public PersonRow PersonRowByPerson_InterPersonRelationship => Parent<PersonRow>("Person_InterPersonRelationship");
		}

		/// <summary>
		/// Person rows carry EntityColumns plus name and tax fields. DateOfBirth is the only
		/// DateTime besides DateModified.
		/// </summary>
		public class PersonRow : EntityRowBase
		{
			internal PersonRow(DataRowBuilder builder) : base(builder) { }
			public string ClientCode { get => Get<string>("ClientCode"); set => Set("ClientCode", value); }
			public DateTime DateOfBirth { get => Get<DateTime>("DateOfBirth"); set => Set("DateOfBirth", value); }
			public string FamilyName { get => Get<string>("FamilyName"); set => Set("FamilyName", value); }
			public string FullName { get => Get<string>("FullName"); set => Set("FullName", value); }
			public string Gender { get => Get<string>("Gender"); set => Set("Gender", value); }
			public string GivenNames { get => Get<string>("GivenNames"); set => Set("GivenNames", value); }
			public string Initials { get => Get<string>("Initials"); set => Set("Initials", value); }
			public string MaritalStatus { get => Get<string>("MaritalStatus"); set => Set("MaritalStatus", value); }
			public string NINumber { get => Get<string>("NINumber"); set => Set("NINumber", value); }
			public string Nationality { get => Get<string>("Nationality"); set => Set("Nationality", value); }
			public string PreferredName { get => Get<string>("PreferredName"); set => Set("PreferredName", value); }
			public string Titles { get => Get<string>("Titles"); set => Set("Titles", value); }
			public string UniqueTaxReference { get => Get<string>("UniqueTaxReference"); set => Set("UniqueTaxReference", value); }
			public bool IsClientCodeNull() => IsNull("ClientCode");
			public bool IsDateOfBirthNull() => IsNull("DateOfBirth");
			public bool IsFamilyNameNull() => IsNull("FamilyName");
			public bool IsFullNameNull() => IsNull("FullName");
			public bool IsGenderNull() => IsNull("Gender");
			public bool IsGivenNamesNull() => IsNull("GivenNames");
			public bool IsInitialsNull() => IsNull("Initials");
			public bool IsMaritalStatusNull() => IsNull("MaritalStatus");
			public bool IsNINumberNull() => IsNull("NINumber");
			public bool IsNationalityNull() => IsNull("Nationality");
			public bool IsPreferredNameNull() => IsNull("PreferredName");
			public bool IsTitlesNull() => IsNull("Titles");
			public bool IsUniqueTaxReferenceNull() => IsNull("UniqueTaxReference");
		}

		/// <summary>
		/// Person links to the person, and Contact to one of the four contact tables.
		/// </summary>
		public class PersonContactRow : Row
		{
			internal PersonContactRow(DataRowBuilder builder) : base(builder) { }
			public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
			public string ContactType { get => Get<string>("ContactType"); set => Set("ContactType", value); }
			public string Description { get => Get<string>("Description"); set => Set("Description", value); }
			public string Person { get => Get<string>("Person"); set => Set("Person", value); }
			public bool IsContactNull() => IsNull("Contact");
			public bool IsContactTypeNull() => IsNull("ContactType");
			public bool IsDescriptionNull() => IsNull("Description");
			public bool IsPersonNull() => IsNull("Person");
			public PersonRow PersonRow => Parent<PersonRow>("Person_PersonContact");
			/// <summary>
			/// The four contact lookups read Contact, and each returns null when its table does not
			/// hold the ID.
			/// </summary>
			public PostalContactRow PostalContactRow => Parent<PostalContactRow>("PostalContact_PersonContact");
			public EmailContactRow EmailContactRow => Parent<EmailContactRow>("EmailContact_PersonContact");
			public TelephoneContactRow TelephoneContactRow => Parent<TelephoneContactRow>("TelephoneContact_PersonContact");
			public URIContactRow URIContactRow => Parent<URIContactRow>("URIContact_PersonContact");
		}

		/// <summary>
		/// Postal contact rows keep their address lines as child rows in the AddressLine table.
		/// </summary>
		public class PostalContactRow : EntityRowBase
		{
			internal PostalContactRow(DataRowBuilder builder) : base(builder) { }
			public string Country { get => Get<string>("Country"); set => Set("Country", value); }
			public string County { get => Get<string>("County"); set => Set("County", value); }
			public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
			public string Town { get => Get<string>("Town"); set => Set("Town", value); }
			public bool IsCountryNull() => IsNull("Country");
			public bool IsCountyNull() => IsNull("County");
			public bool IsPostCodeNull() => IsNull("PostCode");
			public bool IsTownNull() => IsNull("Town");

			/// <summary>
			/// Finds the child lines through PostalContact_AddressLine. With no lines the result is
			/// an empty array.
			/// </summary>
			public AddressLineRow[] GetAddressLineRows()
			{
				// Returns the rows whose PostalContact value equals this row's DataSetID.
				DataRow[] rows = GetChildRows(Table.DataSet.Relations["PostalContact_AddressLine"]);
				AddressLineRow[] lines = new AddressLineRow[rows.Length];
				// Array.Copy checks each element on the way into the typed array. Every row of
				// that table is an AddressLineRow, so the copy succeeds.
				Array.Copy(rows, lines, rows.Length);
				return lines;
			}
		}

		/// <summary>
		/// Activity links to a trust, and Owner to a person or a company.
		/// </summary>
		public class SettlorRow : Row
		{
			internal SettlorRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public string Owner { get => Get<string>("Owner"); set => Set("Owner", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsOwnerNull() => IsNull("Owner");
			public void SetActivityNull() => Null("Activity");
			public void SetOwnerNull() => Null("Owner");
			public TrustRow TrustRow => Parent<TrustRow>("Trust_Settlor");
			public PersonRow PersonRow => Parent<PersonRow>("Person_Settlor");
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Settlor");
		}

		public class ShareHoldingRow : Row { internal ShareHoldingRow(DataRowBuilder builder) : base(builder) { } }

		/// <summary>
		/// Proprietor may link to a person, a trust or an estate, and three parent lookups read it.
		/// </summary>
		public class SoleTradeRow : ActivityRowBase
		{
			internal SoleTradeRow(DataRowBuilder builder) : base(builder) { }
			public string Proprietor { get => Get<string>("Proprietor"); set => Set("Proprietor", value); }
			public bool IsProprietorNull() => IsNull("Proprietor");
			public void SetProprietorNull() => Null("Proprietor");
			public PersonRow PersonRow => Parent<PersonRow>("Person_Proprietor");
			public TrustRow TrustRow => Parent<TrustRow>("Trust_Proprietor");
			public EstateRow EstateRow => Parent<EstateRow>("Estate_Proprietor");
		}

		/// <summary>
		/// Telephone rows carry EntityColumns, which is why they derive from EntityRowBase.
		/// </summary>
		public class TelephoneContactRow : EntityRowBase
		{
			internal TelephoneContactRow(DataRowBuilder builder) : base(builder) { }
			public string CountryCode { get => Get<string>("CountryCode"); set => Set("CountryCode", value); }
			public string ExtensionNumber { get => Get<string>("ExtensionNumber"); set => Set("ExtensionNumber", value); }
			/// <summary>
			/// IsFax and IsMobile are bool columns that throw when read while null.
			/// </summary>
			public bool IsFax { get => Get<bool>("IsFax"); set => Set("IsFax", value); }
			public bool IsMobile { get => Get<bool>("IsMobile"); set => Set("IsMobile", value); }
			public string NationalNumber { get => Get<string>("NationalNumber"); set => Set("NationalNumber", value); }
			public bool IsCountryCodeNull() => IsNull("CountryCode");
			public bool IsExtensionNumberNull() => IsNull("ExtensionNumber");
			public bool IsIsFaxNull() => IsNull("IsFax");
			public bool IsIsMobileNull() => IsNull("IsMobile");
		}

		/// <summary>
		/// Trade rows link to their activity through Activity and to an address through
		/// TradeAddress.
		/// </summary>
		public class TradeRow : EntityRowBase
		{
			internal TradeRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public string BusinessDescription { get => Get<string>("BusinessDescription"); set => Set("BusinessDescription", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public int NumberOfEmployees { get => Get<int>("NumberOfEmployees"); set => Set("NumberOfEmployees", value); }
			public string SICDescription { get => Get<string>("SICDescription"); set => Set("SICDescription", value); }
			public int SICNumber { get => Get<int>("SICNumber"); set => Set("SICNumber", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public string TradeAddress { get => Get<string>("TradeAddress"); set => Set("TradeAddress", value); }
			public string TradingName { get => Get<string>("TradingName"); set => Set("TradingName", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsBusinessDescriptionNull() => IsNull("BusinessDescription");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsNumberOfEmployeesNull() => IsNull("NumberOfEmployees");
			public bool IsSICDescriptionNull() => IsNull("SICDescription");
			public bool IsSICNumberNull() => IsNull("SICNumber");
			public bool IsStartDateNull() => IsNull("StartDate");
			public bool IsTradeAddressNull() => IsNull("TradeAddress");
			public bool IsTradingNameNull() => IsNull("TradingName");
			public void SetActivityNull() => Null("Activity");
			public void SetTradeAddressNull() => Null("TradeAddress");
			/// <summary>
			/// These six lookups read Activity, and each returns null when its table has no row
			/// with that ID.
			/// </summary>
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Trade");
			public UnincorporatedPartnershipRow UnincorporatedPartnershipRow => Parent<UnincorporatedPartnershipRow>("UnincorporatedPartnership_Trade");
			public SoleTradeRow SoleTradeRow => Parent<SoleTradeRow>("SoleTrade_Trade");
			public TrustRow TrustRow => Parent<TrustRow>("Trust_Trade");
			public EstateRow EstateRow => Parent<EstateRow>("Estate_Trade");
			public FinancialInstitutionRow FinancialInstitutionRow => Parent<FinancialInstitutionRow>("FinancialInstitution_Trade");
			/// <summary>
			/// Reads TradeAddress through PostalContact_Trade.
			/// </summary>
			public PostalContactRow PostalContactRow => Parent<PostalContactRow>("PostalContact_Trade");
		}

		/// <summary>
		/// Trust rows add status, cessation and disability fields to the activity columns.
		/// </summary>
		public class TrustRow : ActivityRowBase
		{
			internal TrustRow(DataRowBuilder builder) : base(builder) { }
			public string CessationReason { get => Get<string>("CessationReason"); set => Set("CessationReason", value); }
			public bool IsDisabled { get => Get<bool>("IsDisabled"); set => Set("IsDisabled", value); }
			public string TrustStatus { get => Get<string>("TrustStatus"); set => Set("TrustStatus", value); }
			public bool IsCessationReasonNull() => IsNull("CessationReason");
			public bool IsIsDisabledNull() => IsNull("IsDisabled");
			public bool IsTrustStatusNull() => IsNull("TrustStatus");
		}

		/// <summary>
		/// Activity links to a trust, and Owner to a person or a company.
		/// </summary>
		public class TrusteeRow : Row
		{
			internal TrusteeRow(DataRowBuilder builder) : base(builder) { }
			public string Activity { get => Get<string>("Activity"); set => Set("Activity", value); }
			public string CessationReason { get => Get<string>("CessationReason"); set => Set("CessationReason", value); }
			public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value); }
			public bool IsPrincipal { get => Get<bool>("IsPrincipal"); set => Set("IsPrincipal", value); }
			public string Owner { get => Get<string>("Owner"); set => Set("Owner", value); }
			public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value); }
			public bool IsActivityNull() => IsNull("Activity");
			public bool IsCessationReasonNull() => IsNull("CessationReason");
			public bool IsEndDateNull() => IsNull("EndDate");
			public bool IsIsPrincipalNull() => IsNull("IsPrincipal");
			public bool IsOwnerNull() => IsNull("Owner");
			public bool IsStartDateNull() => IsNull("StartDate");
			public void SetActivityNull() => Null("Activity");
			public void SetOwnerNull() => Null("Owner");
			public TrustRow TrustRow => Parent<TrustRow>("Trust_Trustee");
			public PersonRow PersonRow => Parent<PersonRow>("Person_Trustee");
			public CompanyRow CompanyRow => Parent<CompanyRow>("Company_Trustee");
		}

		/// <summary>
		/// URI rows have the same layout as email rows.
		/// </summary>
		public class URIContactRow : EntityRowBase
		{
			internal URIContactRow(DataRowBuilder builder) : base(builder) { }
			public string Address { get => Get<string>("Address"); set => Set("Address", value); }
		}

		/// <summary>
		/// Every member comes from ActivityRowBase.
		/// </summary>
		public class UnincorporatedPartnershipRow : ActivityRowBase { internal UnincorporatedPartnershipRow(DataRowBuilder builder) : base(builder) { } }

		#endregion
	}
}
