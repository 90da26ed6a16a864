namespace Garrirel.Integration.Common.Accounts
{
	/// <summary>
	/// The groups of accounts data. A group built from a value is named by its ToString().
	/// No line of the code names a member, so none is declared here.
	/// </summary>
	public enum Group
	{
	}
}
