// Stand-in for WSE 2.0 (Microsoft.Web.Services2, served by no registry), written from the calls of
// Garrirel.Integration.Server.WebServices and Garrirel.Integration.Client.WebServices: the security context
// token issuer (security.ashx beside the services) and its client.
using System;
using System.Net;
using System.Web;
using System.Xml;
using Microsoft.Web.Services2.Security.Tokens;

namespace Microsoft.Web.Services2.Security
{
	/// <summary>
	/// HTTP handler, registered in web.config under system.web/httpHandlers at security.ashx: answers a
	/// wst:RequestSecurityToken whose wsse:Security header carries a user name token with a new security
	/// context token for it. The password is not checked here; the web method's log on checks it.
	/// </summary>
	public class SecurityContextTokenIssuer : IHttpHandler
	{
		internal const string TrustNamespaceUri = "http://schemas.xmlsoap.org/ws/2004/04/trust";

		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			UsernameToken baseToken = null;
			foreach (SecurityToken token in WebServicesExtension.Read(context.Request.InputStream).Security.Tokens)
			{
				baseToken = token as UsernameToken ?? baseToken;
			}

			var response = SoapEnvelope.Create();
			if (baseToken == null)
			{
				context.Response.StatusCode = 500;
				var fault = response.Body.AppendChild(response.CreateElement("soap", "Fault", SoapEnvelope.NamespaceUri));
				fault.AppendChild(response.CreateElement("faultcode")).InnerText = "soap:Client";
				fault.AppendChild(response.CreateElement("faultstring")).InnerText = "The token request must carry a wsse:UsernameToken";
			}
			else
			{
				var answer = response.Body.AppendChild(response.CreateElement("wst", "RequestSecurityTokenResponse", TrustNamespaceUri));
				var requested = (XmlElement)answer.AppendChild(response.CreateElement("wst", "RequestedSecurityToken", TrustNamespaceUri));
				SecurityContextToken.Issue(baseToken).WriteTo(requested);
			}
			context.Response.ContentType = "text/xml; charset=utf-8";
			response.Save(context.Response.OutputStream);
		}
	}

	/// <summary>
	/// Asks a <see cref="SecurityContextTokenIssuer"/> for a security context token.
	/// </summary>
	public class SecurityContextTokenClient
	{
		readonly Uri _issuer;

		public SecurityContextTokenClient(Uri issuer)
		{
			_issuer = issuer;
		}

		/// <summary>
		/// Sends the base token to the issuer; the issued token, or null when the issuer refuses.
		/// </summary>
		public SecurityContextToken RequestToken(UsernameToken baseToken)
		{
			var envelope = SoapEnvelope.Create();
			var security = new Security();
			security.Tokens.Add(baseToken);
			security.WriteTo(envelope.Header);
			envelope.Body.AppendChild(envelope.CreateElement("wst", "RequestSecurityToken", SecurityContextTokenIssuer.TrustNamespaceUri));

			var request = WebRequest.Create(_issuer);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			using (var stream = request.GetRequestStream())
			{
				envelope.Save(stream);
			}
			var reply = new SoapEnvelope();
			try
			{
				using (var response = request.GetResponse())
				using (var stream = response.GetResponseStream())
				{
					reply.Load(stream);
				}
			}
			catch (WebException e) when (e.Response is HttpWebResponse && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.InternalServerError)
			{
				// a SOAP fault: the issuer refused
				e.Response.Close();
				return null;
			}
			var identifier = reply.GetElementsByTagName("Identifier", SecurityContextToken.NamespaceUri);
			return identifier.Count == 0 ? null : new SecurityContextToken { BaseToken = baseToken, Identifier = identifier[0].InnerText };
		}
	}
}
