using System;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Server.InProc
{
	/// <summary>
	/// A class wrapping the Tracker business actions
	/// layer for the in-proc impl of ITrackerService.
	/// </summary>
	public abstract class TrackerBase : InProcBase, ITrackerService
	{
		/// <summary>
		/// Gets the tasks from the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public TrackerMessageBase GetTasks(TrackerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				TrackerBusinessActionsBase tba = new TrackerBusinessActions((ITrackerFacade)_provider.BusinessFacade);
				return tba.GetTasks(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Gets the task templates from the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public TrackerMessageBase GetTemplates(TrackerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				TrackerBusinessActionsBase tba = new TrackerBusinessActions((ITrackerFacade)_provider.BusinessFacade);
				return tba.GetTemplates(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Creates a task in the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public TrackerMessageBase CreateTask(TrackerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				TrackerBusinessActionsBase tba = new TrackerBusinessActions((ITrackerFacade)_provider.BusinessFacade);
				return tba.CreateTask(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Edits a task in the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public TrackerMessageBase EditTask(TrackerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				TrackerBusinessActionsBase tba = new TrackerBusinessActions((ITrackerFacade)_provider.BusinessFacade);
				return tba.EditTask(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Inserts a task after another in the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public TrackerMessageBase InsertTask(TrackerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				TrackerBusinessActionsBase tba = new TrackerBusinessActions((ITrackerFacade)_provider.BusinessFacade);
				return tba.InsertTask(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}
	}

	public abstract class InProcBase : IService, IAuthenticate, IIntegrationService, IDisposable
	{
		
		/// <summary>
		/// Each thread has its own context, so it must be assigned on the calling thread before any
		/// method here runs; requests on different threads do not share tokens or messages.
		/// </summary>
		[ThreadStatic]
		public static RequestContext RequestContext;

		protected IServiceProviderInstance _provider;

		public abstract IServiceProviderInstance GetProviderInstance(MessageBase message);

		#region Auth

		/// <summary>
		/// Performs any authentication needed before calling the target API interface method.
		/// </summary>
		/// <param name="authentication">The authentication facade for a specific system.</param>
		/// <returns>true if authenticated; otherwise false</returns>
		public bool Authenticated(AuthenticationProviderBase authentication)
		{
			// Order matters: an existing session wins, then the token picks guest, Windows or name
			// and password, and no token at all falls back to guest.
			if(authentication.IsLoggedIn)
			{
				return true;
			}
			if(RequestContext.UserToken != null)
			{
				if(RequestContext.UserToken.IsGuest)
				{
					if(authentication.LoginAsGuest())
					{
						return true;
					}
				}
				else if (RequestContext.UserToken.IntegratedWindowsUser)
				{
					if (authentication.WindowsIntegratedLogin())
					{
						return true;
					}
				}
				else if(authentication.Login(RequestContext.UserToken.UserName, RequestContext.UserToken.Password))
				{
					return true;
				}
			}
			else
			{
				if (authentication.LoginAsGuest())
				{
					return true;
				}
			}

			// The failure goes onto the current request message, which is why callers set
			// RequestContext.Message before calling.
			RequestContext.Message.Result = MessageResult.NotLoggedIn;
			RequestContext.Message.ResultData = "NotLoggedIn";
			RequestContext.Message.ResultDetails = Language.GetLocalizedMessageString(MessageBoxText.NotLoggedIn);
			return false;
		}

		#endregion Auth

		#region Credentials

		/// <summary>
		/// Sets the credentials used for authenticating the service provider.
		/// </summary>
		/// <param name="userToken">A credentials object.</param>
		public void SetCredentials(UserTokenBase userToken)
		{
			// Stored per thread, not per instance.
			RequestContext.UserToken = userToken;
		}

		#endregion // Credentials

		/// <summary>
		/// Gets the capabilities of the service.
		/// </summary>
		public virtual MessageBase GetCapabilities(MessageBase message)
		{
			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Tests the communications channel to the service provider.
		/// </summary>
		public virtual MessageBase Ping(MessageBase message)
		{
			RequestContext.Message = message;

			// Kept in the field so Dispose can log out and release it.
			_provider = GetProviderInstance(message);
			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				_provider.Ping(message);
			}
			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		#region IDisposable Members

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		public virtual void Dispose()
		{
			try
			{
				// Logout runs before the provider is disposed, which happens even when logout
				// fails; any failure is logged and not passed on to the caller of Dispose.
				try
				{
					if(_provider != null && _provider.AuthenticationProvider.IsLoggedIn)
					{
						_provider.AuthenticationProvider.Logout();
					}
				}
				finally
				{
					if(_provider != null)
					{
						_provider.Dispose();
					}
				}
			}
			catch(Exception ex)
			{
				Log.Exception(this, "Dispose", Garrirel.Integration.Framework.EventType.Standard, "Failed to logout and dispose of service provider", ex);
			}
		}
		
		#endregion
	}
}
