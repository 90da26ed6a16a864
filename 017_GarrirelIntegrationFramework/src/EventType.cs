namespace Garrirel.Integration.Framework
{
	/// <summary>
	/// None (0) is the default value, and Information always logs with it.
	/// </summary>
	public enum EventType
	{
		None,
		General,
		BadData,
		Serialization,
		Invoke,
		NullValue,
		UnexpectedValue,
		LoadAssembly,
		NotImplemented,
		CreateObjectFromType,
		Configuration,
		Security,
		Threading
	}
}
