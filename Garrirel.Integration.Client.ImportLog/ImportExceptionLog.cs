/*
 * Collects the import problems found for one domain entity, together with the source domain, user,
 * description and the entity's type, ID and name, for XML serialization. Callers construct it from
 * a domain entity and then call the AddException overloads. Each overload ends in the
 * seven-argument one, which builds an ImportException and appends it to Exceptions. The Severity
 * property scans those exceptions for the highest level. InsertSpaces is shared with
 * ImportException to turn compound type and enum names into spaced words.
 */
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	/// <summary>
	/// A collection of exceptions met while attempting to import a domain entity.
	/// </summary>
	[XmlRoot( Namespace="http://schemas.example/Integration/" )]
	public sealed class ImportExceptionLog : IImportExceptionLog
	{
		/// <summary>
		/// Matches a capital followed by lowercase letters that is not at the start of a word, so
		/// "SynchronisationFailed" gives "Synchronisation Failed". Capitals with no lowercase after
		/// them, as in an acronym, stay together.
		/// </summary>
		internal static Regex _InsertSpaces = new Regex( @"(\B\p{Lu}\p{Ll}+)", RegexOptions.Compiled );
		
		#region Member Variables

		private string _sourceDomain;
		private string _user;
		private string _description;
		private string _entityType;
		private string _entityId;
		private string _entityName;
		/// <summary>
		/// Keeps "(Not Applicable)" only if no domain entity ever sets the name.
		/// </summary>
		private string _Name = "(Not Applicable)";

		private ImportExceptionCollection _exceptions = new ImportExceptionCollection();

		#endregion

		#region Constructor Methods

		public ImportExceptionLog()
		{
		}

		public ImportExceptionLog( string sourceDomain, string user, string description, IDomainEntity domainEntity )
		{
			SourceDomain = sourceDomain;
			User = user;
			Description = description;
			DomainEntity = domainEntity;
			// domainEntity must not be null here: the setter above ignores null, but this line
			// calls ToString on it directly.
			Name = domainEntity.ToString();
		}

		#endregion

		public string SourceDomain
		{
			get
			{
				return _sourceDomain;
			}
			set
			{
				_sourceDomain = value;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public string User
		{
			get
			{
				// A null or empty user reads back as "(Unspecified)", so the getter never returns
				// a blank user.
				if ( _user == null || _user == string.Empty )
					return "(Unspecified)";
				else
					return _user;
			}
			set
			{
				_user = value;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		[XmlIgnore]
		public IDomainEntity DomainEntity
		{
			// A null value leaves every field unchanged. The type stored here is the runtime class
			// name with spaces inserted, not DomainEntityType as ImportException uses.
			set
			{
				if ( value != null )
				{
					_entityType = InsertSpaces( value.GetType().Name );
					_entityId = value.EntityID;
					_entityName = value.ToString();
					_Name = value.ToString();
				}
			}
		}

		public string EntityType
		{
			get
			{
				return _entityType;
			}
			set
			{
				_entityType = value;
			}
		}

		public string EntityName
		{
			get
			{
				return _entityName;
			}
			set
			{
				_entityName = value;
			}
		}

		public string EntityId
		{
			get
			{
				return _entityId;
			}
			set
			{
				_entityId = value;
			}
		}

		/// <summary>
		/// Gets the highest severity of the logged exceptions in this class.
		/// </summary>
		[XmlIgnore()]
		public Severity Severity
		{
			get
			{
				// Starting at None means an empty log reports None. For example, Warning (40) and
				// Error (60) exceptions give Error.
				Severity severity = Severity.None;
				foreach ( ImportException importException in _exceptions )
				{
					if ( importException.Severity > severity )
					{
						severity = importException.Severity;
					}
				}

				return severity;
			}
		}

		/// <summary>
		/// There is no setter, so on reading the serializer fills the existing collection, writing
		/// each item as an Exception element.
		/// </summary>
		[XmlArray()]
		[XmlArrayItem( "Exception" )]
		public ImportExceptionCollection Exceptions
		{
			get
			{
				return _exceptions;
			}
		}

		#region Methods
		
		public void AddException( Problem problem, Severity severity, IDomainEntity domainEntity, string sourceField, string description )
		{
			// The shorter overloads pass null for the context entity and/or destination field, so
			// the context line then describes the entity itself.
			this.AddException( problem, severity, null, domainEntity, sourceField, null, description );
		}

		public void AddException( Problem problem, Severity severity, IDomainEntity domainEntity, string sourceField, string destinationField, string description )
		{
			this.AddException( problem, severity, null, domainEntity, sourceField, destinationField, description );
		}

		public void AddException( Problem problem, Severity severity, IDomainEntity contextDomainEntity, IDomainEntity domainEntity, string sourceField, string description )
		{
			this.AddException( problem, severity, contextDomainEntity, domainEntity, sourceField, null, description );
		}

		public void AddException( Problem problem, Severity severity, IDomainEntity contextDomainEntity, IDomainEntity domainEntity, string sourceField, string destinationField, string description )
		{
			this.AddException( new ImportException( problem, severity, contextDomainEntity, domainEntity, sourceField, destinationField, description ) );
		}

		/// <summary>
		/// Every overload ends here, the only place exceptions enter the collection.
		/// </summary>
		private void AddException( ImportException ie )
		{
			_exceptions.Add( ie );
		}

		internal static string InsertSpaces( string text )
		{
			// Each match gains a leading space; for example, "ValueMissing" becomes "Value
			// Missing".
			return _InsertSpaces.Replace( text, " $1" );
		}

		#endregion
	}

}
