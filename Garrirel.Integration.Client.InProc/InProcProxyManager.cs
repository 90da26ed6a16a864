using System;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Server;
using Garrirel.Integration.Server.InProc;
using Localization = Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Client.InProc
{
	/// <summary>
	/// Proxy manager for a service served in this process. ProviderService.Location holds the
	/// assembly-qualified name of the server class, a class derived from one of the
	/// Server.InProc bases. Each call creates the server, gives it a new request context and the
	/// credentials on the calling thread, calls it and disposes it, which logs the caller out.
	/// </summary>
	public abstract class InProcProxyManager : ProxyManagerBase
	{
		/// <summary>
		/// Null credentials log on as a guest.
		/// </summary>
		protected UserTokenBase _userCredentials;

		protected InProcProxyManager(ProviderServiceBase providerService) : base(providerService)
		{
		}

		public override UserTokenBase UserCredentials
		{
			get { return _userCredentials; }
			set { _userCredentials = value; ClearProxy(); }
		}

		public override bool IsLoaded
		{
			get { return _proxy != null; }
		}

		/// <summary>
		/// Disposes the server, which logs out and releases its provider instance.
		/// </summary>
		public override void ClearProxy()
		{
			if (_proxy != null)
			{
				((IDisposable)_proxy).Dispose();
			}
			_proxy = null;
		}

		/// <summary>
		/// Creates the server class named by the location; throws when it cannot be loaded.
		/// </summary>
		protected override object _createProxy()
		{
			return Activator.CreateInstance(Type.GetType(_providerService.Location, true));
		}

		protected override bool _configureProxy(ref MessageBase message)
		{
			if (_proxy == null)
			{
				try
				{
					_proxy = _createProxy();
				}
				catch (Exception e)
				{
					Log.Exception(this, "_configureProxy", EventType.Error, "Could not create the in-process service.", e, _providerService.Location);
					message.Result = MessageResult.Error;
					message.ResultData = "ServiceNotInstalled";
					message.ResultDetails = Localization.Language.GetLocalizedMessageString("ServiceNotInstalled");
					return false;
				}
				if (_serviceCapabilities == null)
				{
					_serviceCapabilities = GetCapabilities(new IntegrationMessage());
				}
			}
			// The server reads the request and the credentials from the calling thread.
			InProcBase.RequestContext = new RequestContext();
			((IAuthenticate)_proxy).SetCredentials(_userCredentials);
			return true;
		}

		/// <summary>
		/// Sends the message to the server and disposes the server after the call. Failures come
		/// back on the message.
		/// </summary>
		protected T _invoke<T>(string method, T message, Func<object, T, T> call) where T : MessageBase
		{
			MessageBase baseMessage = message;
			_setupMessage(ref baseMessage);
			if (_configureProxy(ref baseMessage))
			{
				try
				{
					message = call(_proxy, message);
				}
				catch (Exception e)
				{
					Log.Exception(this, method, EventType.Error, "Service encountered an unexpected exception.", e, _providerService.Location, _userCredentials);
					message.Result = MessageResult.OperationFailed;
					message.ResultData = "Invoke";
					message.ResultDetails = e.Message;
				}
				finally
				{
					ClearProxy();
				}
			}
			return message;
		}

		/// <summary>
		/// Marks the stand-in for a null message as failed.
		/// </summary>
		protected T _nullMessage<T>(string method, T message) where T : MessageBase
		{
			Log.Warning(this, method, EventType.ServiceProvider, "Cannot send a null message");
			message.Result = MessageResult.OperationFailed;
			message.ResultData = "Null";
			message.ResultDetails = Localization.Language.GetLocalizedMessageString("NullMessage");
			return message;
		}
	}
}
