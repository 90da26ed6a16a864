/*
 * Sends the tracker's task and template requests to an in-process server. Each method answers a
 * null message itself with a new TrackerMessage marked OperationFailed. Otherwise it hands the
 * message to _invoke, which creates a server, calls the matching method and disposes the server
 * afterwards.
 */
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Client.InProc
{
	public class TrackerProxyManager : InProcProxyManager, ITrackerService
	{
		public TrackerProxyManager(ProviderServiceBase providerService) : base(providerService)
		{
		}

		#region ITrackerService Members
		public TrackerMessageBase GetTasks(TrackerMessageBase message)
		{
			if (message == null) return _nullMessage("GetTasks", new TrackerMessage());
			return _invoke("GetTasks", message, (proxy, m) => ((ITrackerService)proxy).GetTasks(m));
		}

		public TrackerMessageBase GetTemplates(TrackerMessageBase message)
		{
			if (message == null) return _nullMessage("GetTemplates", new TrackerMessage());
			return _invoke("GetTemplates", message, (proxy, m) => ((ITrackerService)proxy).GetTemplates(m));
		}

		/// <summary>
		/// If the server class named by the location cannot be created, the message returns with
		/// Result Error and ResultData "ServiceNotInstalled". An exception from the call itself
		/// gives OperationFailed, with ResultData "Invoke" and the exception text in ResultDetails.
		/// </summary>
		public TrackerMessageBase CreateTask(TrackerMessageBase message)
		{
			if (message == null) return _nullMessage("CreateTask", new TrackerMessage());
			return _invoke("CreateTask", message, (proxy, m) => ((ITrackerService)proxy).CreateTask(m));
		}

		public TrackerMessageBase EditTask(TrackerMessageBase message)
		{
			if (message == null) return _nullMessage("EditTask", new TrackerMessage());
			return _invoke("EditTask", message, (proxy, m) => ((ITrackerService)proxy).EditTask(m));
		}

		public TrackerMessageBase InsertTask(TrackerMessageBase message)
		{
			if (message == null) return _nullMessage("InsertTask", new TrackerMessage());
			return _invoke("InsertTask", message, (proxy, m) => ((ITrackerService)proxy).InsertTask(m));
		}
		#endregion
	}
}
