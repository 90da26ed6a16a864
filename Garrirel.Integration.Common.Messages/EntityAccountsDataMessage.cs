using System;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// A Common message with AccountsData Request and Return Properties.
	/// </summary>
	public class EntityAccountsDataMessage : AccountsDataMessage, IEntityAccountsData
	{
		/// <summary>
		/// Empty constructor for serialization.
		/// </summary>
		public EntityAccountsDataMessage() {}

		/// <summary>
		/// Initializing constructor
		/// </summary>
		/// <param name="message">AccountsDataMessageBase</param>
		public EntityAccountsDataMessage(AccountsDataMessageBase message)
		{
			//Make sure version is setup correctly.			
			Properties  = message.Properties;
			// Properties and Version both come from the source, so this object carries the same
			// accounts data exposed as IEntityAccountsData.
			Version		= message.Version;
		}
	}
}
