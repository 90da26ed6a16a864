/*
 * Records a single import problem as a flat set of strings and enum values that XML serializes
 * under the type name "Exception". The full constructor copies the problem details and takes the
 * entity's display name, type and ID from the domain entity. It then builds a readable context
 * line and, when no description is given, uses the problem name split into words.
 * ImportExceptionLog creates these in AddException and supplies InsertSpaces for the word
 * splitting.
 */
using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	[XmlType("Exception")]
	public sealed class ImportException
	{
		#region Member Variables

		/// <summary>
		/// Defaults of empty strings, Problem.Other and Severity.Information give an instance from
		/// the parameterless constructor no null strings.
		/// </summary>
		private string	_context = string.Empty;
		private Problem _problem = Problem.Other;
		private Severity _severity = Severity.Information;
		private string  _entityName = string.Empty;
		private string  _entityType = string.Empty;
		private string  _entityId = string.Empty;
		private string  _sourceField = string.Empty;
		private string  _destinationField = string.Empty;
		private string  _description = string.Empty;
		private bool	_reviewed = false;

		#endregion

		#region Public Properties

		public string Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}

		public Problem Problem
		{
			get
			{
				return _problem;
			}
			set
			{
				_problem = value;
			}
		}

		public Severity Severity
		{
			get
			{
				return _severity;
			}
			set
			{
				_severity = value;
			}
		}

		public string Entity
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

		public string SourceField
		{
			get
			{
				return _sourceField;
			}
			set
			{
				_sourceField = value;
			}
		}

		public string DestinationField
		{
			get
			{
				return _destinationField;
			}
			set
			{
				_destinationField = value;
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

		public bool Reviewed
		{
			get
			{
				return _reviewed;
			}
			set
			{
				_reviewed = value;
			}
		}

		#endregion

		#region Constructor Methods

		public ImportException()
		{
			// This constructor exists so the XML Serializer can work
		}

		public ImportException( Problem problem, Severity severity, IDomainEntity contextDomainEntity, IDomainEntity domainEntity, string sourceField, string destinationField, string description )
		{
			_problem = problem;
			_severity = severity;
			_sourceField = sourceField;
			_destinationField = destinationField;
			_description = description;

			// domainEntity must not be null: unlike contextDomainEntity it is read here without a
			// check.
			_entityName = domainEntity.ToString();
			_entityType = domainEntity.DomainEntityType.ToString();
			_entityId = domainEntity.EntityID;

			// Without a context entity the line describes the entity itself. For example, a type
			// OrderLine whose ToString gives X yields: Order Line, "X".
			if ( contextDomainEntity != null )
			{
				_context = string.Format( "{0}, \"{1}\"", ImportExceptionLog.InsertSpaces( contextDomainEntity.DomainEntityType.ToString() ), contextDomainEntity.ToString() );
			}
			else
			{
				_context = string.Format( "{0}, \"{1}\"", ImportExceptionLog.InsertSpaces( domainEntity.DomainEntityType.ToString() ), domainEntity.ToString() );
			}

			// A null or empty description falls back to the problem name; for example,
			// NoUniqueValueAvailable becomes "No Unique Value Available".
			if ( _description == null || _description == string.Empty )
			{
				_description = ImportExceptionLog.InsertSpaces( _problem.ToString() );
			}
		}
		#endregion
	}

	/// <summary>
	/// Kinds of import problem; Other is the default for an ImportException.
	/// </summary>
	public enum Problem
	{
		TooLong,
		TooManyLines,
		InvalidFormat,
		ValueMissing,
		InvalidValue,
		NoMapping,
		NotUnique,
		NoUniqueValueAvailable,
		Immutable,
		Conflict,
		MultipleChoice,
		SynchronisationFailed,
		Other
	}

	/// <summary>
	/// Values rise in steps of 20, so numeric comparison (as in ImportExceptionLog.Severity) ranks
	/// them from None (0) to Fatal (80).
	/// </summary>
	public enum Severity
	{
		None		= 0x00,
		Information = 0x14,	// 20
		Warning		= 0x28, // 40
		Error		= 0x3C, // 60
		Fatal		= 0x50  // 80
	}
}
