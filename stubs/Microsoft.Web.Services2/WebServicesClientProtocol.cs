// Stand-in for WSE 2.0 (Microsoft.Web.Services2, served by no registry), written from the calls of
// Garrirel.Integration.Client.WebServices: the client proxy base that sends the WSE headers.
using System;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services2.Addressing;

namespace Microsoft.Web.Services2
{
	/// <summary>
	/// A SOAP client that sends, with every call, the wsa:Action, wsa:MessageID and wsa:To headers and a
	/// wsse:Security header holding a fresh wsu:Timestamp and the tokens of <see cref="RequestSoapContext"/>.
	/// </summary>
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		/// <summary>
		/// How long a sent message stays valid (the timestamp's expiry).
		/// </summary>
		static readonly TimeSpan TimeToLive = TimeSpan.FromMinutes(5);

		public WebServicesClientProtocol()
		{
			RequestSoapContext = new SoapContext();
		}

		/// <summary>
		/// The context of the next requests; its tokens are sent until they are cleared.
		/// </summary>
		public SoapContext RequestSoapContext { get; private set; }

		/// <summary>
		/// Called as the request is serialized, before the headers are written: adds the WSE headers.
		/// </summary>
		protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
		{
			var context = RequestSoapContext;
			context.Addressing.Action = new AddressingHeader(message.Action);
			context.Addressing.MessageID = new AddressingHeader("uuid:" + Guid.NewGuid().ToString("D"));
			context.Addressing.To = new AddressingHeader(message.Url);
			var now = DateTime.UtcNow;
			context.Security.Timestamp = new Security.Timestamp { Created = now, Expires = now + TimeToLive };

			var header = new XmlDocument().CreateElement("soap", "Header", SoapEnvelope.NamespaceUri);
			context.Addressing.WriteTo(header);
			context.Security.WriteTo(header);
			foreach (XmlNode node in header.ChildNodes)
			{
				message.Headers.Add(new SoapUnknownHeader { Element = (XmlElement)node });
			}
			return base.GetWriterForMessage(message, bufferSize);
		}
	}
}
