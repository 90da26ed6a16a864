using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// Tracker message formatter.
	/// </summary>
	public class Formatters
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Formatters() { }
	}
}
