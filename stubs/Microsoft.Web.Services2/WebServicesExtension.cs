// Stand-in for WSE 2.0 (Microsoft.Web.Services2, served by no registry), written from the calls of
// Garrirel.Integration.Server.WebServices: the server filter that reads the WSE headers of a request.
using System.IO;
using System.Web;
using System.Web.Services.Protocols;

namespace Microsoft.Web.Services2
{
	/// <summary>
	/// SOAP extension for the server, registered in web.config under
	/// system.web/webServices/soapExtensionTypes: before a request is deserialized it reads the envelope,
	/// the addressing headers and the wsse:Security header into <see cref="RequestSoapContext.Current"/>.
	/// </summary>
	public class WebServicesExtension : SoapExtension
	{
		Stream _wireStream;
		MemoryStream _bufferStream;

		public override object GetInitializer(System.Type serviceType)
		{
			return null;
		}

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return null;
		}

		public override void Initialize(object initializer)
		{
		}

		public override Stream ChainStream(Stream stream)
		{
			_wireStream = stream;
			_bufferStream = new MemoryStream();
			return _bufferStream;
		}

		public override void ProcessMessage(SoapMessage message)
		{
			switch (message.Stage)
			{
				case SoapMessageStage.BeforeDeserialize:
					_wireStream.CopyTo(_bufferStream);
					_bufferStream.Position = 0;
					if (message is SoapServerMessage && HttpContext.Current != null)
					{
						HttpContext.Current.Items[RequestSoapContext.Key] = Read(_bufferStream);
						_bufferStream.Position = 0;
					}
					break;
				case SoapMessageStage.AfterSerialize:
					_bufferStream.Position = 0;
					_bufferStream.CopyTo(_wireStream);
					break;
			}
		}

		/// <summary>
		/// Reads an envelope and its WSE headers.
		/// </summary>
		internal static SoapContext Read(Stream stream)
		{
			var context = new SoapContext { Envelope = new SoapEnvelope() };
			context.Envelope.Load(stream);
			var header = context.Envelope.Header;
			if (header != null)
			{
				foreach (var node in header.ChildNodes)
				{
					var element = node as System.Xml.XmlElement;
					if (element == null)
					{
						continue;
					}
					if (element.LocalName == "Security" && element.NamespaceURI == Security.WSSecurity.NamespaceUri)
					{
						context.Security.Read(element);
					}
					else
					{
						context.Addressing.Read(element);
					}
				}
			}
			return context;
		}
	}
}
