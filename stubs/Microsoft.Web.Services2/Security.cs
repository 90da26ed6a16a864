// Stand-in for WSE 2.0 (Microsoft.Web.Services2, served by no registry), written from the calls of
// Garrirel.Integration.Server.WebServices and Garrirel.Integration.Client.WebServices: the wsse:Security header.
using System;
using System.Collections;
using System.Xml;
using Microsoft.Web.Services2.Security.Tokens;

namespace Microsoft.Web.Services2.Security
{
	/// <summary>
	/// The wsse:Security header of a message: its timestamp, tokens and security elements.
	/// </summary>
	public class Security
	{
		public Security()
		{
			Tokens = new SecurityTokenCollection();
			Elements = new ArrayList();
		}

		/// <summary>
		/// The wsu:Timestamp of the header; null when the message has none.
		/// </summary>
		public Timestamp Timestamp { get; set; }

		public SecurityTokenCollection Tokens { get; private set; }

		public IList Elements { get; private set; }

		/// <summary>
		/// Writes the header into a SOAP header element.
		/// </summary>
		internal void WriteTo(XmlElement header)
		{
			var doc = header.OwnerDocument;
			var security = (XmlElement)header.AppendChild(doc.CreateElement("wsse", "Security", WSSecurity.NamespaceUri));
			if (Timestamp != null)
			{
				var timestamp = (XmlElement)security.AppendChild(doc.CreateElement("wsu", "Timestamp", WSSecurity.UtilityNamespaceUri));
				timestamp.AppendChild(doc.CreateElement("wsu", "Created", WSSecurity.UtilityNamespaceUri)).InnerText = XmlConvert.ToString(Timestamp.Created, XmlDateTimeSerializationMode.Utc);
				timestamp.AppendChild(doc.CreateElement("wsu", "Expires", WSSecurity.UtilityNamespaceUri)).InnerText = XmlConvert.ToString(Timestamp.Expires, XmlDateTimeSerializationMode.Utc);
			}
			foreach (SecurityToken token in Tokens)
			{
				token.WriteTo(security);
			}
		}

		/// <summary>
		/// Reads a wsse:Security header element: the timestamp, the user name tokens and the security context tokens.
		/// </summary>
		internal void Read(XmlElement security)
		{
			foreach (XmlNode node in security.ChildNodes)
			{
				var element = node as XmlElement;
				if (element == null)
				{
					continue;
				}
				if (element.LocalName == "Timestamp" && element.NamespaceURI == WSSecurity.UtilityNamespaceUri)
				{
					var created = element["Created", WSSecurity.UtilityNamespaceUri];
					var expires = element["Expires", WSSecurity.UtilityNamespaceUri];
					Timestamp = new Timestamp
					{
						Created = created == null ? DateTime.MinValue : XmlConvert.ToDateTime(created.InnerText, XmlDateTimeSerializationMode.Utc),
						Expires = expires == null ? DateTime.MaxValue : XmlConvert.ToDateTime(expires.InnerText, XmlDateTimeSerializationMode.Utc)
					};
				}
				else if (element.LocalName == "UsernameToken" && element.NamespaceURI == WSSecurity.NamespaceUri)
				{
					Tokens.Add(UsernameToken.Read(element));
				}
				else if (element.LocalName == "SecurityContextToken" && element.NamespaceURI == SecurityContextToken.NamespaceUri)
				{
					Tokens.Add(SecurityContextToken.Read(element));
				}
			}
		}
	}

	/// <summary>
	/// wsu:Timestamp: when the message was created and when it expires (UTC).
	/// </summary>
	public class Timestamp
	{
		public DateTime Created { get; set; }

		public DateTime Expires { get; set; }
	}

	/// <summary>
	/// A part of the message to be encrypted with a token. Kept in the response context only; not applied.
	/// </summary>
	public class EncryptedData
	{
		public EncryptedData(SecurityToken token)
		{
		}
	}

	/// <summary>
	/// The namespaces of WS-Security 1.0.
	/// </summary>
	internal static class WSSecurity
	{
		internal const string NamespaceUri = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
		internal const string UtilityNamespaceUri = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
		internal const string PasswordTextType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";
	}
}
