/*
 * Holds one local id, set through the constructor or the property without any checks.
 */
namespace Garrirel.Integration.Common.Metadata
{
	public class LocalEntity: ILocalEntity
	{
		private string _localId;

		public LocalEntity()
		{
		}

		public LocalEntity( string localid )
		{
			_localId = localid;
		}

		public string LocalId 
		{
			set { _localId = value;}
			get { return _localId;}
		}
	}
}
