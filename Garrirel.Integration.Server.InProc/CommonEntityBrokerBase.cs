using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Server;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Server.InProc
{
	/// <summary>
	/// A class wrapping the Common Entity Broker business actions
	/// layer for the in-proc impl of ICommonEntityBrokerService and IDocumentDataService.
	/// </summary>
	public abstract class CommonEntityBrokerBase : InProcBase, ICommonEntityBrokerService, IDocumentDataService
	{
		/// <summary>
		/// Gets an entity from the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				CommonEntityBrokerBusinessActionsBase cebba = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)_provider.BusinessFacade);
				return cebba.GetEntity(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Gets the list of entities of the requested types from the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public CommonEntityBrokerMessageBase GetEntityList(CommonEntityBrokerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				CommonEntityBrokerBusinessActionsBase cebba = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)_provider.BusinessFacade);
				return cebba.GetEntityList(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Creates an entity in the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				CommonEntityBrokerBusinessActionsBase cebba = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)_provider.BusinessFacade);
				return cebba.Create(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Edits an entity in the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				CommonEntityBrokerBusinessActionsBase cebba = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)_provider.BusinessFacade);
				return cebba.Edit(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Updates an entity in the product with the data sent.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public EntityUpdateMessageBase Update(EntityUpdateMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				CommonEntityBrokerBusinessActionsBase cebba = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)_provider.BusinessFacade);
				return cebba.Update(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Gets entities from the product.
		/// </summary>
		/// <param name="message">the message defining what to get and filters</param>
		/// <returns>the entities</returns>
		public EntitySynchronizationMessageBase GetEntities(EntitySynchronizationMessageBase message)
		{
			// Set first, because Authenticated writes any not-logged-in result onto
			// RequestContext.Message, so it must be this message.
			RequestContext.Message = message;
			
			// Kept in the field so Dispose can later log out and release the provider.
			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				CommonEntityBrokerBusinessActionsBase cebba = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)_provider.BusinessFacade);
				return cebba.GetEntities(message);
			}

			// Reached when there is no provider or login fails; the message returns with only this
			// timestamp and any not-logged-in result.
			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Gets document data from the server.
		/// </summary>
		/// <param name="message">the message defining which document to get</param>
		/// <returns>the document data</returns>
		public MessageBase GetDocumentData(MessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null)
			{
				// Not every facade handles documents; checking the interface first keeps the cast
				// below from failing and reports the service as not installed instead.
				if(((IList)_provider.BusinessFacade.GetType().GetInterfaces()).Contains(typeof(IDocumentDataFacade)))
				{
					if(Authenticated(_provider.AuthenticationProvider))
					{
						DocumentDataBusinessActionsBase ddba = new DocumentDataBusinessActions((IDocumentDataFacade)_provider.BusinessFacade);
						message = ddba.GetDocumentData(message);
					}
				}
				else
				{
					message.Result = MessageResult.Error;
					message.ResultData = "ServiceNotInstalled";
					message.ResultDetails = Language.GetLocalizedMessageString("ServiceNotInstalled");
				}
			}

			// Stamped on every path, including a null provider, which leaves the result untouched.
			message.ServerTimeStamp = DateTime.Now;
			return message;
		}
	}
}
