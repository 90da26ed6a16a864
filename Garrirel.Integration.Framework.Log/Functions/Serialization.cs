using System;
using System.IO;
using System.Xml.Serialization;

namespace Garrirel.Integration.Framework.Functions
{
	/// <summary>
	/// XML serialization of whole objects through XmlSerializer.
	/// </summary>
	public static class Serialization
	{
		/// <summary>
		/// The XML of the object; the declaration names utf-16, the encoding of a .NET string.
		/// </summary>
		public static string Serialize(object obj)
		{
			using(StringWriter writer = new StringWriter())
			{
				new XmlSerializer(obj.GetType()).Serialize(writer, obj);
				return writer.ToString();
			}
		}

		public static object Deserialize(Type type, string xml)
		{
			using(StringReader reader = new StringReader(xml))
			{
				return new XmlSerializer(type).Deserialize(reader);
			}
		}
	}
}
