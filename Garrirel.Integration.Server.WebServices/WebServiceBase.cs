namespace Garrirel.Integration.Server.WebServices
{
	using System;
	using System.Security.Cryptography.X509Certificates;
	using System.Web.Services;
	using System.Xml.Serialization;
    using Garrirel.Integration.Common.Messages;
    using Garrirel.Integration.Framework;
    using Garrirel.Integration.Framework.Base;
	using Garrirel.Integration.Framework.Base.Messages;
    using Garrirel.Integration.Framework.Interfaces;
    using Garrirel.Integration.Framework.Interfaces.Services;
    using Garrirel.Integration.Framework.Localization;
    using Garrirel.Integration.Server;
	using Microsoft.Web.Services2;
	using Microsoft.Web.Services2.Security;
	using Microsoft.Web.Services2.Security.Tokens;
    using Microsoft.Web.Services2.Addressing;
	
	/// <summary>
    /// Base web service implementation.
    /// </summary>
	[WebService(Namespace = "http://www.garrirel.com/Integration/")]
	public abstract class WebServiceBase : WebService, IService
    {
		/// <summary>
		/// This is kept per thread rather than per instance, so every web method writes the current
		/// message to it before it resolves a provider.
		/// </summary>
		[ThreadStatic]
		public static RequestContext RequestContext;

		/// <summary>
		/// These are filled by CheckSOAPMessage from the request's security tokens and then read by
		/// Authenticated.
		/// </summary>
		internal UsernameToken AuthenticationToken;
		internal SecurityContextToken EncryptedAuthenticationToken;
		internal KerberosToken WindowsAuthenticationToken;

		/// <summary>
		/// ASP.NET creates a service instance for each request, on the thread that serves it, so the
		/// per-thread context is made new here.
		/// </summary>
		protected WebServiceBase()
		{
			RequestContext = new RequestContext();
		}

		public abstract IServiceProviderInstance GetProviderInstance(MessageBase message);

		/// <summary>
		/// Checks the request's headers and logs on; a refused request gets the not-logged-in result
		/// on the current message, as the in-process server gives it.
		/// </summary>
		public bool Authenticated(AuthenticationProviderBase authentication)
		{
			if (_authenticated(authentication))
			{
				return true;
			}

			RequestContext.Message.Result = MessageResult.NotLoggedIn;
			RequestContext.Message.ResultData = "NotLoggedIn";
			RequestContext.Message.ResultDetails = Language.GetLocalizedMessageString(MessageBoxText.NotLoggedIn);
			return false;
		}

		private bool _authenticated(AuthenticationProviderBase authentication)
		{
			// This throws ApplicationException, rather than returning false, when a required SOAP
			// or WS-Addressing header is missing.
			if (CheckSOAPMessage())
			{
				// validation of signed/encrypted messages whilst not signed/encrypted 
				if (WindowsAuthenticationToken != null)
				{
					// A request whose token is a Kerberos token is always refused, even when it
					// wraps a username token.
					return false;
				}

				if (AuthenticationToken != null)
				{
					return authentication.Login(AuthenticationToken.Username, AuthenticationToken.Password);
				}

				return authentication.LoginAsGuest();
			}

			return false;
		}

		#region Web Methods

		/// <summary>
        /// Provides the capabilities supported by the provider.
        /// </summary>
        /// <param name="message"> MessageBase not containing any required values.</param>
        /// <returns> Data containing capabilities and the result of the operation.
        ///     </returns>
        [WebMethod]
        [XmlInclude(typeof(IntegrationMessage))]
        public virtual MessageBase GetCapabilities(MessageBase message)
        {
            // This answers without resolving a provider or authenticating. Only the local server
            // time is added.
            message.ServerTimeStamp = System.DateTime.Now;
            return message;
        }

		/// <summary>
		/// Provides a ping to determine whether the service is operational.
		/// </summary>
		/// <param name="message"> MessageBase containing the capabilities required.</param>
		/// <returns> MessageBase containing the result of the ping.</returns>
		[WebMethod]
		[XmlInclude(typeof(IntegrationMessage))]
		public virtual MessageBase Ping(MessageBase message)
		{
			RequestContext.Message = message;

			using (var provider = this.GetProviderInstance(message))
			{
				if (provider != null)
				{
					if (Authenticated(provider.AuthenticationProvider))
					{
						provider.Ping(message);
					}
				}
			}

			// The timestamp is set after the provider is disposed. A missing provider or a failed
			// login still returns the message.
			message.ServerTimeStamp = System.DateTime.Now;
			return message;
		}

		#endregion

		#region Secure Message Obtaining

		internal bool CheckSOAPMessage()
		{
			var context = RequestSoapContext.Current;

			// is communication SOAP based?
			if (context == null)
			{
				throw new ApplicationException("Only SOAP requests are permitted.");
			}

			if (RequestSoapContext.Current.Envelope.Body == null)
			{
				throw new ApplicationException("The message must contain a soap:Body element");
			}

			// validate addressing
			if (RequestSoapContext.Current.Addressing.To == null || RequestSoapContext.Current.Addressing.To.TargetElement == null)
			{
				throw new ApplicationException("The message must contain a wsa:To header");
			}

			if (RequestSoapContext.Current.Addressing.Action == null || RequestSoapContext.Current.Addressing.Action.TargetElement == null)
			{
				throw new ApplicationException("The message must contain a wsa:Action header");
			}

			if (RequestSoapContext.Current.Addressing.MessageID == null || RequestSoapContext.Current.Addressing.MessageID.TargetElement == null)
			{
				throw new ApplicationException("The message must contain a wsa:MessageID header");
			}

			// do we have timestamp generation? (test requires signing for mestamps on requests)
			if (RequestSoapContext.Current.Security.Timestamp == null)
			{
				throw new ApplicationException("The message must contain a wsu:Timestamp header");
			}

			// retrieve supported tokens
			int tokens = 0;
			// Every token counts toward the total, including types not handled below. When several
			// tokens match, the last one decides the fields.
			foreach (var token in context.Security.Tokens)
			{
				tokens++;
				if (token is KerberosToken)
				{
					WindowsAuthenticationToken = token as KerberosToken;
					EncryptedAuthenticationToken = null;
					AuthenticationToken = WindowsAuthenticationToken.BaseToken as UsernameToken;
				}

				if (token is SecurityContextToken)
				{
					WindowsAuthenticationToken = null;
					EncryptedAuthenticationToken = token as SecurityContextToken;
					AuthenticationToken = EncryptedAuthenticationToken.BaseToken as UsernameToken;
				}

				if (token is UsernameToken)
				{
					WindowsAuthenticationToken = null;
					EncryptedAuthenticationToken = null;
					AuthenticationToken = token as UsernameToken;
				}
			}

			// A request without tokens goes on as a guest. Otherwise there must be exactly one
			// token, and it must yield a username token either directly or as the base token of a
			// Kerberos or security context token. For example, a username token plus a second
			// token fails.
			if (tokens == 1 && AuthenticationToken != null)
			{
				// encrypt response message
				if (EncryptedAuthenticationToken != null)
				{
					// A security context token means the response is encrypted with that same
					// token.
					ResponseSoapContext.Current.Security.Tokens.Add(EncryptedAuthenticationToken);
					ResponseSoapContext.Current.Security.Elements.Add(new EncryptedData(EncryptedAuthenticationToken));
				}
			}
			else if (tokens != 0)
			{
				return false;
			}

			return true;
		}

		#endregion
    }
}
