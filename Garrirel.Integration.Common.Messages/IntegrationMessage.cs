using System;
using System.Xml.Serialization;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// Implementation of message schema.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace = MESSAGE_NAMESPACE)]

	public class IntegrationMessage : MessageBase
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		public IntegrationMessage() : base() { }

		#endregion
    }
}
