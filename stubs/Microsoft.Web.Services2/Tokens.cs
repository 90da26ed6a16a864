// Stand-in for WSE 2.0 (Microsoft.Web.Services2, served by no registry), written from the calls of
// Garrirel.Integration.Server.WebServices and Garrirel.Integration.Client.WebServices: the security tokens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Web.Services2.Security;

namespace Microsoft.Web.Services2.Security.Tokens
{
	/// <summary>
	/// How the password of a user name token goes on the wire; only plain text is written.
	/// </summary>
	public enum PasswordOption
	{
		SendNone,
		SendPlainText
	}

	/// <summary>
	/// A token carried in the wsse:Security header.
	/// </summary>
	public abstract class SecurityToken
	{
		/// <summary>
		/// Writes the token as a child of the wsse:Security header.
		/// </summary>
		internal abstract void WriteTo(XmlElement security);
	}

	/// <summary>
	/// wsse:UsernameToken with the user name and the plain-text password.
	/// </summary>
	public class UsernameToken : SecurityToken
	{
		public UsernameToken(string username, string password, PasswordOption passwordOption)
		{
			Username = username;
			Password = password;
			PasswordOption = passwordOption;
		}

		public string Username { get; private set; }

		public string Password { get; private set; }

		public PasswordOption PasswordOption { get; private set; }

		internal override void WriteTo(XmlElement security)
		{
			var doc = security.OwnerDocument;
			var token = (XmlElement)security.AppendChild(doc.CreateElement("wsse", "UsernameToken", WSSecurity.NamespaceUri));
			token.SetAttribute("Id", WSSecurity.UtilityNamespaceUri, "SecurityToken-" + Guid.NewGuid().ToString("D"));
			token.AppendChild(doc.CreateElement("wsse", "Username", WSSecurity.NamespaceUri)).InnerText = Username ?? "";
			if (PasswordOption == PasswordOption.SendPlainText)
			{
				var password = (XmlElement)token.AppendChild(doc.CreateElement("wsse", "Password", WSSecurity.NamespaceUri));
				password.SetAttribute("Type", WSSecurity.PasswordTextType);
				password.InnerText = Password ?? "";
			}
		}

		/// <summary>
		/// Reads a wsse:UsernameToken element.
		/// </summary>
		internal static UsernameToken Read(XmlElement element)
		{
			var username = element["Username", WSSecurity.NamespaceUri];
			var password = element["Password", WSSecurity.NamespaceUri];
			return new UsernameToken(username == null ? null : username.InnerText,
				password == null ? null : password.InnerText,
				password == null ? PasswordOption.SendNone : PasswordOption.SendPlainText);
		}
	}

	/// <summary>
	/// A Kerberos ticket token; the server refuses it. Never read from the wire here.
	/// </summary>
	public class KerberosToken : SecurityToken
	{
		public SecurityToken BaseToken { get; set; }

		internal override void WriteTo(XmlElement security)
		{
			throw new NotSupportedException("Kerberos tokens are not written by this stand-in.");
		}
	}

	/// <summary>
	/// A token issued by the security context token issuer (<see cref="SecurityContextTokenIssuer"/>) for a
	/// user name token. On the wire only its identifier travels; the server finds the base token again
	/// among the tokens issued in its application.
	/// </summary>
	public class SecurityContextToken : SecurityToken
	{
		internal const string NamespaceUri = "http://schemas.xmlsoap.org/ws/2004/04/sc";

		/// <summary>
		/// The tokens issued in this application, by identifier.
		/// </summary>
		static readonly Dictionary<string, SecurityContextToken> Issued = new Dictionary<string, SecurityContextToken>();

		public SecurityToken BaseToken { get; set; }

		internal string Identifier { get; set; }

		/// <summary>
		/// Issues a new token for a base token and keeps it for the requests that carry it.
		/// </summary>
		internal static SecurityContextToken Issue(SecurityToken baseToken)
		{
			var token = new SecurityContextToken { BaseToken = baseToken, Identifier = "uuid:" + Guid.NewGuid().ToString("D") };
			lock (Issued)
			{
				Issued[token.Identifier] = token;
			}
			return token;
		}

		internal override void WriteTo(XmlElement security)
		{
			var doc = security.OwnerDocument;
			var token = security.AppendChild(doc.CreateElement("wsc", "SecurityContextToken", NamespaceUri));
			token.AppendChild(doc.CreateElement("wsc", "Identifier", NamespaceUri)).InnerText = Identifier;
		}

		/// <summary>
		/// Reads a wsc:SecurityContextToken element; one that this application did not issue has no base token.
		/// </summary>
		internal static SecurityContextToken Read(XmlElement element)
		{
			var identifier = element["Identifier", NamespaceUri];
			SecurityContextToken token = null;
			lock (Issued)
			{
				if (identifier != null)
				{
					Issued.TryGetValue(identifier.InnerText, out token);
				}
			}
			return token ?? new SecurityContextToken { Identifier = identifier == null ? null : identifier.InnerText };
		}
	}

	/// <summary>
	/// The tokens of a message.
	/// </summary>
	public class SecurityTokenCollection : CollectionBase
	{
		public void Add(SecurityToken token)
		{
			List.Add(token);
		}
	}
}
