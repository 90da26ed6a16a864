using System;
using System.Xml.Serialization;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// Message carrying the list of provider services.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace = MESSAGE_NAMESPACE)]
	[XmlInclude(typeof(ProviderServiceList))]
	public class ProviderServicesMessage : ProviderServicesMessageBase
	{
        /// <summary>
        /// List of providers.
        /// </summary>
        [XmlIgnore()]
        public override ProviderServiceListBase Providers
        {
            get
            {
                object value = Get("Providers");
                if (value == null)
                {
                    // Created and stored on first read, so callers can add providers to the
                    // returned list.
                    value = new ProviderServiceList();
                    Set("Providers", value);
                }

                // Casts to ProviderServiceList, so assigning a different ProviderServiceListBase
                // subclass through the setter makes this getter throw InvalidCastException.
                return (ProviderServiceList)value;
            }
            set
            {
                Set("Providers", value);
            }
        }

	    #region Construction
		/// <summary>
		/// Initializes a new instance of the ProviderServicesMessage class.
		/// </summary>
		public ProviderServicesMessage()
			: base()
		{
        }
		#endregion
	}
}
