// Stand-in for WSE 2.0 (Microsoft.Web.Services2, served by no registry), written from the calls of
// Garrirel.Integration.Server.WebServices and Garrirel.Integration.Client.WebServices: the SOAP contexts.
using System.Web;
using System.Xml;
using Microsoft.Web.Services2.Addressing;

namespace Microsoft.Web.Services2
{
	/// <summary>
	/// The WSE view of one SOAP message: its envelope, addressing headers and security header.
	/// </summary>
	public class SoapContext
	{
		public SoapContext()
		{
			Addressing = new AddressingHeaders();
			Security = new Security.Security();
		}

		/// <summary>
		/// The received envelope; null on a message being sent.
		/// </summary>
		public SoapEnvelope Envelope { get; internal set; }

		public AddressingHeaders Addressing { get; private set; }

		public Security.Security Security { get; private set; }
	}

	/// <summary>
	/// A SOAP envelope as an XML document.
	/// </summary>
	public class SoapEnvelope : XmlDocument
	{
		internal const string NamespaceUri = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>
		/// A new envelope with an empty soap:Header and soap:Body.
		/// </summary>
		internal static SoapEnvelope Create()
		{
			var envelope = new SoapEnvelope();
			var root = envelope.AppendChild(envelope.CreateElement("soap", "Envelope", NamespaceUri));
			root.AppendChild(envelope.CreateElement("soap", "Header", NamespaceUri));
			root.AppendChild(envelope.CreateElement("soap", "Body", NamespaceUri));
			return envelope;
		}

		/// <summary>
		/// The soap:Body element; null when the envelope has none.
		/// </summary>
		public XmlElement Body
		{
			get { return DocumentElement == null ? null : DocumentElement["Body", NamespaceUri]; }
		}

		/// <summary>
		/// The soap:Header element; null when the envelope has none.
		/// </summary>
		public XmlElement Header
		{
			get { return DocumentElement == null ? null : DocumentElement["Header", NamespaceUri]; }
		}
	}

	/// <summary>
	/// The context of the request that the current web method serves; null outside a SOAP request
	/// that went through <see cref="WebServicesExtension"/>.
	/// </summary>
	public static class RequestSoapContext
	{
		internal const string Key = "Microsoft.Web.Services2.RequestSoapContext";

		public static SoapContext Current
		{
			get { return HttpContext.Current == null ? null : HttpContext.Current.Items[Key] as SoapContext; }
		}
	}

	/// <summary>
	/// The context of the response to the current request, created on first use.
	/// </summary>
	public static class ResponseSoapContext
	{
		internal const string Key = "Microsoft.Web.Services2.ResponseSoapContext";

		public static SoapContext Current
		{
			get
			{
				if (HttpContext.Current == null)
				{
					return null;
				}
				var context = HttpContext.Current.Items[Key] as SoapContext;
				if (context == null)
				{
					HttpContext.Current.Items[Key] = context = new SoapContext();
				}
				return context;
			}
		}
	}
}
