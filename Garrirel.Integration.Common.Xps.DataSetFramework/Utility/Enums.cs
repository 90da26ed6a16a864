using System;
namespace Garrirel.Integration.Common.Xps.DataSetFramework.Utility
{
	/// <summary>
	/// Convenience functions for using the .NET Framework Enum class.
	/// </summary>
	public class Enums
	{
		public Enums()
		{
		}
		
		public static object StringToEnum(Type type, string value)
		{
			// Matches names case-insensitively and throws for unknown names.
			return Enum.Parse(type, value, true);
		}

		public static bool IsInEnum(Type type, string value)
		{ 
			// This check is case-sensitive, so a value StringToEnum accepts can still fail here.
			return Enum.IsDefined(type, value); 
		}
	}
}
