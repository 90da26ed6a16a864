/*
 * Groups paired XML conversions for six message types, each in a nested class named for the
 * message it handles. Every ToXml hands the message to Serialization.Serialize and returns the
 * XML, or null when the message is null or serialization throws. Every FromXml starts from a new
 * default message, replaces it with the deserialized result, and otherwise returns that default.
 * No method lets an exception escape: failures go to Framework.Log.Exception along with the
 * message or text, and null or empty input is logged as a warning.
 */
using System;
using System.Xml.Serialization;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
    /// <summary>
    /// Has no members of its own beyond the nested converter classes, whose methods are all static.
    /// </summary>
    public class MessageSerialization
    {
        #region CommonEntityBrokerMessage

        /// <summary>
        /// The converter for CommonEntityBrokerMessage. Its name differs from the message type, so
        /// the short type name still means the message here.
        /// </summary>
        public class CommonEntityBroker
        {
            /// <summary>
            /// Serializes a Message-object
            /// </summary>
            /// <param name="message">The message to serialize</param>
            /// <returns>The xml-string</returns>
            public static string ToXml(CommonEntityBrokerMessage message)
            {
                // Stays null unless Serialize returns, so a null message and a failed
                // serialization both give the caller null.
                string xml = null;
                if (message != null)
                {
                    try
                    {
                        xml = Serialization.Serialize( message );
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with the message object and swallowed; callers
                        // must check for a null result instead of catching.
                        Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to serialize common entity message.", ex, message);
                    }
                }
                else
                {
                    // A null message is logged only as a warning, not as an exception.
                    Framework.Log.Warning( null, string.Empty, EventType.Unknown, "Attempt to serialize a null message." );
                }
                return xml;
            }

            /// <summary>
            /// Deserializes a message from the provided xml string
            /// </summary>
            /// <param name="xml">The source</param>
            /// <returns>The Message object</returns>
            public static CommonEntityBrokerMessage FromXml(string xml)
            {
                // The instance created first does two jobs: its GetType() names the exact type for
                // Deserialize, and it is what the caller gets back for empty input or a failed
                // parse.
                CommonEntityBrokerMessage message = new CommonEntityBrokerMessage();
                // Null and the empty string are both rejected here; whitespace-only text is passed
                // on to the deserializer.
                if (xml != null && xml != "")
                {
                    try
                    {
                        // The as-cast yields null if Deserialize returns an object of another
                        // type, so the result can be null even though nothing was logged.
                        message = Serialization.Deserialize( message.GetType(), xml ) as CommonEntityBrokerMessage;
                    }
                    catch ( Exception ex )
                    {
                        // When Deserialize throws, the assignment never happens and the default
                        // message created above is returned; the raw XML is logged for diagnosis.
                        Framework.Log.Exception( null, string.Empty, EventType.Unknown, "Failed to deserialize common entity message.", ex, xml );
                    }
                }
                else
                {
                    Framework.Log.Warning( null, string.Empty, EventType.Unknown, "Attempt to deserialize a null or empty string.", xml );
                }
                return message;
            }
        }

        #endregion

		#region ProviderConnectorMessage

		/// <summary>
		/// This class shares its name with the message type, so inside it the short name
		/// EntityUpdateMessage means this converter. That is why the message type is written with
		/// its full namespace.
		/// </summary>
		public class EntityUpdateMessage
		{
			/// <summary>
			/// Serializes a Message-object
			/// </summary>
			/// <param name="message">The message to serialize</param>
			/// <returns>The xml-string</returns>
			public static string ToXml(Garrirel.Integration.Common.Messages.EntityUpdateMessage message)
			{
				string xml = null;
				if (message != null)
				{
					try
					{
						xml = Serialization.Serialize(message);
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to serialize EntityUpdateMessage.", ex, message);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to serialize a null message.");
				}
				return xml;
			}

			/// <summary>
			/// Deserializes a message from the provided xml string
			/// </summary>
			/// <param name="xml">The source</param>
			/// <returns>The Message object</returns>
			public static Garrirel.Integration.Common.Messages.EntityUpdateMessage FromXml(string xml)
			{
				// The default EntityUpdateMessage stores nothing yet; its properties create their
				// defaults only when first read.
				Garrirel.Integration.Common.Messages.EntityUpdateMessage message = new Garrirel.Integration.Common.Messages.EntityUpdateMessage();
				if (xml != null && xml != "")
				{
					try
					{
						message = Serialization.Deserialize(message.GetType(), xml) as Garrirel.Integration.Common.Messages.EntityUpdateMessage;
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to deserialize EntityUpdateMessage.", ex, xml);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to deserialize a null or empty string.", xml);
				}
				return message;
			}
		}

		#endregion

		#region EntitySynchronizationMessage

		/// <summary>
		/// Also shares its name with its message type, hence the fully qualified signatures.
		/// </summary>
		public class EntitySynchronizationMessage
		{
			/// <summary>
			/// Serializes a Message-object
			/// </summary>
			/// <param name="message">The message to serialize</param>
			/// <returns>The xml-string</returns>
			public static string ToXml(Garrirel.Integration.Common.Messages.EntitySynchronizationMessage message)
			{
				string xml = null;
				if (message != null)
				{
					try
					{
						xml = Serialization.Serialize(message);
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to serialize EntitySynchronizationMessage.", ex, message);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to serialize a null message.");
				}
				return xml;
			}

			/// <summary>
			/// Deserializes a message from the provided xml string
			/// </summary>
			/// <param name="xml">The source</param>
			/// <returns>The Message object</returns>
			public static Garrirel.Integration.Common.Messages.EntitySynchronizationMessage FromXml(string xml)
			{
				// A message that fails to parse comes back as this empty one, whose SubjectEntity,
				// ChangeList and other properties fill with defaults on first read.
				Garrirel.Integration.Common.Messages.EntitySynchronizationMessage message = new Garrirel.Integration.Common.Messages.EntitySynchronizationMessage();
				if (xml != null && xml != "")
				{
					try
					{
						message = Serialization.Deserialize(message.GetType(), xml) as Garrirel.Integration.Common.Messages.EntitySynchronizationMessage;
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to deserialize EntitySynchronizationMessagee.", ex, xml);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to deserialize a null or empty string.", xml);
				}
				return message;
			}
		}

		#endregion

        #region AccountsDataMessage

		/// <summary>
		/// The converter for AccountsDataMessage. Its name differs from the message type, so no
		/// qualification is needed.
		/// </summary>
		public class AccountsData
		{
			/// <summary>
			/// Serializes a Message-object
			/// </summary>
			/// <param name="message">The message to serialize</param>
			/// <returns>The xml-string</returns>
			public static string ToXml(AccountsDataMessage message)
			{
				string xml = null;
				if (message != null)
				{
					try
					{
						xml = Serialization.Serialize(message);
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to serialize accounts data message.", ex, message);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to serialize a null message.");
				}
				return xml;
			}

			/// <summary>
			/// Deserializes a message from the provided xml string
			/// </summary>
			/// <param name="xml">The source</param>
			/// <returns>The Message object</returns>
			public static AccountsDataMessage FromXml(string xml)
			{
				AccountsDataMessage message = new AccountsDataMessage();
				if (xml != null && xml != "")
				{
					try
					{
						message = Serialization.Deserialize(message.GetType(), xml) as AccountsDataMessage;
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to deserialize accounts data message.", ex, xml);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to deserialize a null or empty string.", xml);
				}
				// The return value alone cannot tell a failed parse from a successfully parsed
				// empty message; only the log records the difference.
				return message;
			}
		}

		#endregion

		#region EntitySynchronizationDataMessage

		/// <summary>
		/// Shares its name with its message type, so the fully qualified name is needed again.
		/// </summary>
		public class EntitySynchronizationDataMessage
		{
			/// <summary>
			/// Serializes a Message-object
			/// </summary>
			/// <param name="message">The message to serialize</param>
			/// <returns>The xml-string</returns>
			public static string ToXml(Garrirel.Integration.Common.Messages.EntitySynchronizationDataMessage message)
			{
				string xml = null;
				if (message != null)
				{
					try
					{
						xml = Serialization.Serialize(message);
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to serialize EntitySynchronizationDataMessage.", ex, message);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to serialize a null message.");
				}
				return xml;
			}

			/// <summary>
			/// Deserializes a message from the provided xml string
			/// </summary>
			/// <param name="xml">The source</param>
			/// <returns>The Message object</returns>
			public static Garrirel.Integration.Common.Messages.EntitySynchronizationDataMessage FromXml(string xml)
			{
				Garrirel.Integration.Common.Messages.EntitySynchronizationDataMessage message = new Garrirel.Integration.Common.Messages.EntitySynchronizationDataMessage();
				if (xml != null && xml != "")
				{
					try
					{
						message = Serialization.Deserialize(message.GetType(), xml) as Garrirel.Integration.Common.Messages.EntitySynchronizationDataMessage;
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to deserialize EntitySynchronizationDataMessage.", ex, xml);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to deserialize a null or empty string.", xml);
				}
				return message;
			}
		}

		#endregion

		#region ProviderServicesMessage

		/// <summary>
		/// The converter for ProviderServicesMessage. A default result creates a new
		/// ProviderServiceList the first time its Providers is read.
		/// </summary>
		public class ProviderServices
		{
			/// <summary>
			/// Serializes a ProviderServicesMessage
			/// </summary>
			/// <param name="message">The message to serialize</param>
			/// <returns>The xml-string</returns>
			public static string ToXml(ProviderServicesMessage message)
			{
				string xml = null;
				if (message != null)
				{
					try
					{
						xml = Serialization.Serialize(message);
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to serialize provider services message.", ex, message);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to serialize a null message.");
				}
				return xml;
			}

			/// <summary>
			/// Deserializes a message from the provided xml string
			/// </summary>
			/// <param name="xml">The source</param>
			/// <returns>The Message object</returns>
			public static ProviderServicesMessage FromXml(string xml)
			{
				ProviderServicesMessage message = new ProviderServicesMessage();
				if (xml != null && xml != "")
				{
					try
					{
						message = Serialization.Deserialize(message.GetType(), xml) as ProviderServicesMessage;
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to deserialize provider services message.", ex, xml);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to deserialize a null or empty string.", xml);
				}
				return message;
			}
		}

		#endregion

        #region SystemConfigurationMessage

		/// <summary>
		/// For code inside MessageSerialization, this nested name hides any other type called
		/// SystemConfiguration, such as the one Formatters builds.
		/// </summary>
		public class SystemConfiguration
		{
			/// <summary>
			/// Serializes a system configuration message.
			/// </summary>
			/// <param name="message">The message to serialize.</param>
			/// <returns>The xml string.</returns>
			public static string ToXml(SystemConfigurationMessage message)
			{
				string xml = null;
				if (message != null)
				{
					try
					{
						xml = Serialization.Serialize(message);
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to serialize system configuration message.", ex, message);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to serialize a null message.");
				}
				return xml;
			}

			/// <summary>
			/// Deserializes a system configuration message.
			/// </summary>
			/// <param name="xml">The source.</param>
			/// <returns>The message object.</returns>
			public static SystemConfigurationMessage FromXml(string xml)
			{
				SystemConfigurationMessage message = new SystemConfigurationMessage();
				if (xml != null && xml != "")
				{
					try
					{
						message = Serialization.Deserialize(message.GetType(), xml) as SystemConfigurationMessage;
					}
					catch (Exception ex)
					{
						Framework.Log.Exception(null, string.Empty, EventType.Unknown, "Failed to deserialize system configuration message.", ex, xml);
					}
				}
				else
				{
					Framework.Log.Warning(null, string.Empty, EventType.Unknown, "Attempt to deserialize a null or empty string.", xml);
				}
				// A message returned for empty or unparseable input yields default
				// SynchronizationConfiguration and GeneralConfiguration objects when read, for
				// example by Formatters.ToSystemConfiguration.
				return message;
			}
		}

        #endregion
	}
}
