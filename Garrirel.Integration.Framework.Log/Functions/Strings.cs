namespace Garrirel.Integration.Framework.Functions
{
	/// <summary>
	/// String helpers shared by the framework assemblies.
	/// </summary>
	public static class Strings
	{
		/// <summary>
		/// Joins the parts in order; a null part adds nothing.
		/// </summary>
		public static string Append(params string[] parts)
		{
			return string.Concat(parts);
		}
	}
}
