using System.Collections;

namespace Garrirel.Integration.Common.Xps.DomainModel.Contacts
{
	/// <summary>
	/// A way to reach someone: a postal address, an e-mail address, a telephone number or a URI.
	/// </summary>
	public interface IContact : IDomainEntity
	{
		/// <summary>
		/// The contact as one display text; setting it parses the text into the fields.
		/// </summary>
		string AddressLabel { get; set; }
	}

	public interface IPostalContact : IContact, IExtendedProperties
	{
		string[] AddressLines { get; set; }
		string Town { get; set; }
		string County { get; set; }
		string Country { get; set; }
		string PostCode { get; set; }
	}

	public interface IEmailContact : IContact, IExtendedProperties
	{
		string Address { get; set; }
	}

	public interface ITelephoneNumberContact : IContact, IExtendedProperties
	{
		string CountryCode { get; set; }
		string NationalNumber { get; set; }
		string ExtensionNumber { get; set; }
		bool IsMobile { get; set; }
		bool IsFax { get; set; }
	}

	public interface IURIContact : IContact, IExtendedProperties
	{
		string Address { get; set; }
	}

	/// <summary>
	/// An entity that has contacts.
	/// </summary>
	public interface IContactableEntity
	{
		IEntityContactCollection Contacts { get; }
	}

	public interface IEntityContactCollection : ICollection { }

	/// <summary>
	/// Role of a contact for its holder. Stored by name.
	/// </summary>
	public enum ContactType
	{
		Unknown = 0
	}
}
