/*
 * Lists the event categories a log entry can carry; Log stores the chosen value in the log4net
 * "eventType" context property before it writes each entry.
 */
namespace Garrirel.Integration.Framework
{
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
		Threading,
		Error,
		Critical,
		Unknown,
		Debug,
		Warning,
		Fatal,
		Exception,
		Emergency,
		Alarm,
		System,
		Standard,
		StopPoint,
		BreakPoint,
		ServiceProvider,
		ErrorClient,
		WarningClient,
		InvalidMessageReceived,
		SynchronizationDataProblem,
		ArgumentNullException
	}
}
