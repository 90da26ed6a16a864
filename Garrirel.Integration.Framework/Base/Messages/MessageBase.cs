using System;
using System.Xml;
using System.Xml.Serialization;

namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Base class for messages passed between client and service (usually), or internally between classes.
    /// Contains name/value pairs for message content, compatible with serialization (eg for web services and remote objects).
    /// </summary>
    [XmlRoot(Namespace = "http://www.garrirel.com/Integration/")]
	public class MessageBase
    {
        /// <summary>
        /// The XML namespace of every message (the XmlRoot namespace of the message classes).
        /// </summary>
        public const string MESSAGE_NAMESPACE = "http://www.garrirel.com/Integration/";

        /// <summary>
        /// Holds child XML elements the serializer cannot map to a member. They are folded into the
        /// property bag on the first Get.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] XElements;

        /// <summary>
        /// All named values live here. Typed properties read and write this bag by key.
        /// </summary>
        protected SerializableDictionary _values;

        /// <summary>
        /// Ensures the unknown elements are folded in at most once per instance.
        /// </summary>
        private Boolean _caughtUnknown;

        /// <summary>
        /// Default message constructor.
        /// </summary>
        public MessageBase()
        {
            _values = new SerializableDictionary();
        }

        /// <summary>
        /// The indexer skips the unknown-element fold. A value that arrived only as an unknown
        /// element is not visible here until some Get has run.
        /// </summary>
        public virtual object this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        public virtual SerializableDictionary Properties
        {
            get { return _values; }
            set { _values = value; }
        }

		/// <summary>
		/// Defaults to 2.0. Copy carries it to the new instance.
		/// </summary>
		protected double _version = 2.0;
		/// <summary>
		/// Message version
		/// </summary>
		public virtual double Version
		{
            get { return _version; }
			set { _version = value; }
		}

        /// <summary>
        /// Method to get a property cast to the nominated type if required. Protects against serialization failures.
        /// </summary>
        /// <param name="key">the key of the property to get.</param>
        /// <param name="type">the desired return type.</param>
        public virtual object Get(string key, System.Type type)
        {
            // Fold unknown elements in before the lookup, so values received as raw XML are found
            // by key.
            if (!_caughtUnknown)
            {
                this.CatchUnknownProperties();
            }

            // A null value returns null without attempting the typed conversion.
            if ((this[key] != null))
            {
                return _values.Get(key, type);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to get a property protecting against serialization failures.
        /// </summary>
        public virtual object Get(string key)
        {
            if (!_caughtUnknown)
            {
                this.CatchUnknownProperties();
            }

            if ((this[key] != null))
            {
                return _values.Get(key);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to set a property with a key and an object value.
        /// </summary>
        public virtual void Set(string key, object obj)
        {
            this[key] = obj;
        }

        [XmlIgnore]
        public virtual MessageResult Result
        {
            get
            {
                object result = this.Get("Result");
                // An absent result reads as Pending, the zero member.
                return result == null ? Framework.MessageResult.Pending : (MessageResult)result;
            }
            set
            {
                Set("Result", value);
            }
        }

        [XmlIgnore]
        public virtual String ResultData
        {
            get
            {
                return Get("ResultData") as String;
            }
            set
            {
                Set("ResultData", value);
            }
        }

        [XmlIgnore]
        public virtual String ResultDetails
        {
            get
            {
                return Get("ResultDetails") as String;
            }
            set
            {
                Set("ResultDetails", value);
            }
        }

        [XmlIgnore]
        public virtual DateTime ClientTimeStamp
        {
            get
            {
                // An absent timestamp reads as DateTime.MinValue. A stored value that is not a
                // DateTime throws on the cast.
                return (DateTime)(this.Get("ClientTimeStamp") == null ? DateTime.MinValue : Get("ClientTimeStamp"));
            }
            set
            {
                Set("ClientTimeStamp", value);
            }
        }

        [XmlIgnore]
        public virtual DateTime ServerTimeStamp
        {
            get
            {
                return (DateTime)(this.Get("ServerTimeStamp") == null ? DateTime.MinValue : Get("ServerTimeStamp"));
            }
            set
            {
                Set("ServerTimeStamp", value);
            }
        }

        [XmlIgnore]
        public virtual String ServiceProviderId
        {
            get
            {
                return Get("ServiceProviderId") as String;
            }
            set
            {
                Set("ServiceProviderId", value);
            }
        }

        private void CatchUnknownProperties()
        {
            if (this.XElements != null)
            {
                foreach (XmlElement e in this.XElements)
                {
                    // Each element is stored under its element name, with its full XML and its
                    // "Type" attribute, for later conversion.
                    _values.AddSerializedObject(e.Name, e.OuterXml, e.GetAttribute("Type"));
                }
            }
            // Marked done even when no unknown elements arrived, so the check is not repeated.
            _caughtUnknown = true;
        }

        /// <summary>
        /// The runtime type must have a public parameterless constructor, or Activator throws.
        /// Unknown elements not yet folded in are not carried over, because XElements is not
        /// copied.
        /// </summary>
        public virtual MessageBase Copy()
        {
            MessageBase copyOfThis = (MessageBase)Activator.CreateInstance(this.GetType());
            copyOfThis._version = this._version;
            foreach (string key in this._values.Keys)
            {
                copyOfThis._values[key] = this._values[key];
            }
            return copyOfThis;
        }
    }
}
