namespace Garrirel.Integration.Common.Accounts
{
	/// <summary>
	/// The item codes of accounts data, one enum per kind of item. An item built from a value has
	/// its ToString() as Code. No line of the code names a member, so none is declared here.
	/// </summary>
	public static class Item
	{
		public enum Assets
		{
		}

		public enum Capital
		{
		}

		public enum Disallowables
		{
		}

		public enum Expenses
		{
		}

		public enum FixedAssets
		{
		}

		public enum Income
		{
		}

		public enum Liabilities
		{
		}

		public enum Profit
		{
		}
	}
}
