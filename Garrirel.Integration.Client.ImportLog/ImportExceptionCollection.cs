/*
 * A typed list of ImportException objects on CollectionBase, readable by index. Add and Remove go
 * through List, so CollectionBase's validation hooks run.
 */
using System.Collections;

namespace Garrirel.Integration.Client.ImportLog
{
	public sealed class ImportExceptionCollection : CollectionBase 
	{
		public int Add( ImportException ie )
		{
			return List.Add( ie );
		}

		public void Remove( ImportException ie )
		{
			List.Remove( ie );
		}

		public ImportException this[int index]
		{
			get
			{
				return (ImportException) List[index];
			}
		}

	}
}
