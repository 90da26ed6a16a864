using System.Xml.Serialization;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Common.Xps.DomainModel;


namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// A Common message with EntityBroker Request and Return Properties.
	/// </summary>
	public class EntityDataMessage : CommonEntityBrokerMessage, IEntityData
	{
		/// <summary>
		/// An IPracticeDomain object with direct access to the XpsDataSet for this EntityDataMessage
		/// </summary>
		[XmlIgnore]
		public IPracticeDomain PracticeDomain
		{
			get
			{
				// A new PracticeDomain is built on every read. The cast throws
				// InvalidCastException if XpsDataSet holds a DataSet that is not a
				// PracticeDataSet.
				return new Garrirel.Integration.Common.Xps.DomainModel.PracticeDomain((Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet)XpsDataSet);
			}
		}

		/// <summary>
		/// An IDomainEntity object with direct access to the selected entity for this EntityDataMessage
		/// </summary>
		[XmlIgnore]
		public IDomainEntity SelectedEntity
		{
			get
			{
				// Worked out again on every read; nothing is cached.
				return Utilities.GetSelectedEntity(this);
			}
		}

		/// <summary>
		/// Empty constructor for serialization.
		/// </summary>
		public EntityDataMessage() {}

		/// <summary>
		/// Initializing constructor
		/// </summary>
		public EntityDataMessage(CommonEntityBrokerMessage message)
			:base(message)
		{}

		/// <summary>
		/// Initializing constructor
		/// </summary>
		/// <param name="message">CommonEntityBrokerMessageBase</param>
		public EntityDataMessage(CommonEntityBrokerMessageBase message)
			:base((CommonEntityBrokerMessage)message)
		{}
	}
}
