/*
 * Declares a log of import problems for one domain entity, with properties that describe the
 * import. Its four AddException overloads differ only in whether a context entity and a
 * destination field are supplied.
 */
using System.Xml.Serialization;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	public interface IImportExceptionLog
	{
		#region Public Properties

		string SourceDomain
		{
			get;
			set;
		}

		string User
		{
			get; 
			set;
		}

		string Name
		{
			get;
			set;
		}
		
		string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Write-only: ImportExceptionLog copies the entity's type, ID and name from it rather than
		/// keeping the object.
		/// </summary>
		[XmlIgnore()]
		IDomainEntity DomainEntity
		{
			set;
		}

		/// <summary>
		/// Read-only; ImportExceptionLog derives it from the logged exceptions.
		/// </summary>
		[XmlIgnore()]
		Severity Severity
		{
			get;
		}

		#endregion

		#region Public Methods

		void AddException( Problem problem, Severity severity, IDomainEntity domainEntity, string sourceField, string description );

		void AddException( Problem problem, Severity severity, IDomainEntity domainEntity, string sourceField, string destinationField, string description );

		void AddException( Problem problem, Severity severity, IDomainEntity contextDomainEntity, IDomainEntity domainEntity, string sourceField, string description );

		void AddException( Problem problem, Severity severity, IDomainEntity contextDomainEntity, IDomainEntity domainEntity, string sourceField, string destinationField, string description );

		#endregion
	}
}
