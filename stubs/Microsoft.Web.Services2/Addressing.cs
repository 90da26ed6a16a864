// Stand-in for WSE 2.0 (Microsoft.Web.Services2, served by no registry), written from the calls of
// Garrirel.Integration.Server.WebServices and Garrirel.Integration.Client.WebServices: the WS-Addressing headers.
using System.Xml;

namespace Microsoft.Web.Services2.Addressing
{
	/// <summary>
	/// The WS-Addressing headers of a message that the server checks: wsa:To, wsa:Action, wsa:MessageID.
	/// </summary>
	public class AddressingHeaders
	{
		internal const string NamespaceUri = "http://schemas.xmlsoap.org/ws/2004/03/addressing";

		public AddressingHeader To { get; set; }

		public AddressingHeader Action { get; set; }

		public AddressingHeader MessageID { get; set; }

		/// <summary>
		/// Writes the set headers into a SOAP header element.
		/// </summary>
		internal void WriteTo(XmlElement header)
		{
			Write(header, "Action", Action);
			Write(header, "MessageID", MessageID);
			Write(header, "To", To);
		}

		static void Write(XmlElement header, string name, AddressingHeader value)
		{
			if (value != null)
			{
				header.AppendChild(header.OwnerDocument.CreateElement("wsa", name, NamespaceUri)).InnerText = value.Value;
			}
		}

		/// <summary>
		/// Takes a header element if it is one of the three; the element becomes the header's target element.
		/// </summary>
		internal void Read(XmlElement element)
		{
			if (element.NamespaceURI != NamespaceUri)
			{
				return;
			}
			var value = new AddressingHeader(element.InnerText) { TargetElement = element };
			switch (element.LocalName)
			{
				case "To":
					To = value;
					break;
				case "Action":
					Action = value;
					break;
				case "MessageID":
					MessageID = value;
					break;
			}
		}
	}

	/// <summary>
	/// One addressing header: its value and, on a received message, the element it was read from.
	/// </summary>
	public class AddressingHeader
	{
		public AddressingHeader(string value)
		{
			Value = value;
		}

		public string Value { get; private set; }

		public XmlElement TargetElement { get; set; }
	}
}
