using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Client.InProc
{
	/// <summary>
	/// Also serves document data, which the in-process entity broker answers.
	/// </summary>
	public class CommonEntityBrokerProxyManager : InProcProxyManager, ICommonEntityBrokerService, IDocumentDataService
	{
		public CommonEntityBrokerProxyManager(ProviderServiceBase providerService) : base(providerService)
		{
		}

		#region ICommonEntityBrokerService Members
		public CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message)
		{
			if (message == null) return _nullMessage("GetEntity", new CommonEntityBrokerMessage());
			return _invoke("GetEntity", message, (proxy, m) => ((ICommonEntityBrokerService)proxy).GetEntity(m));
		}

		public CommonEntityBrokerMessageBase GetEntityList(CommonEntityBrokerMessageBase message)
		{
			if (message == null) return _nullMessage("GetEntityList", new CommonEntityBrokerMessage());
			return _invoke("GetEntityList", message, (proxy, m) => ((ICommonEntityBrokerService)proxy).GetEntityList(m));
		}

		public EntitySynchronizationMessageBase GetEntities(EntitySynchronizationMessageBase message)
		{
			if (message == null) return _nullMessage("GetEntities", new EntitySynchronizationMessage());
			return _invoke("GetEntities", message, (proxy, m) => ((ICommonEntityBrokerService)proxy).GetEntities(m));
		}

		public CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message)
		{
			if (message == null) return _nullMessage("Create", new CommonEntityBrokerMessage());
			return _invoke("Create", message, (proxy, m) => ((ICommonEntityBrokerService)proxy).Create(m));
		}

		public CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message)
		{
			if (message == null) return _nullMessage("Edit", new CommonEntityBrokerMessage());
			return _invoke("Edit", message, (proxy, m) => ((ICommonEntityBrokerService)proxy).Edit(m));
		}

		public EntityUpdateMessageBase Update(EntityUpdateMessageBase message)
		{
			if (message == null) return _nullMessage("Update", new EntityUpdateMessage());
			return _invoke("Update", message, (proxy, m) => ((ICommonEntityBrokerService)proxy).Update(m));
		}
		#endregion

		#region IDocumentDataService Members
		public MessageBase GetDocumentData(MessageBase message)
		{
			if (message == null) return _nullMessage("GetDocumentData", new IntegrationMessage());
			// The same server object is cast to IDocumentDataService, so the class named by the
			// location must implement that interface too. If it does not, the cast throws inside
			// the call, and _invoke returns the message as OperationFailed with ResultData
			// "Invoke".
			return _invoke("GetDocumentData", message, (proxy, m) => ((IDocumentDataService)proxy).GetDocumentData(m));
		}
		#endregion
	}
}
