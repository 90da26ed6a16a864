using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Garrirel.Integration.Framework
{
	/// <summary>
	/// Named values that XmlSerializer can write, the property bag of messages and user settings.
	/// Each value is written as one element named after its key, holding the value's own XML and a
	/// "Type" attribute naming the value's type. Values read back stay XML until first asked for.
	/// </summary>
	public class SerializableDictionary : IXmlSerializable
	{
		#region Variables
		/// <summary>
		/// Key order is kept, so a written bag lists its values in the order they were first set.
		/// </summary>
		private readonly OrderedDictionary _items = new OrderedDictionary();

		/// <summary>
		/// XmlSerializer builds an assembly for every instance made with a root override, so one
		/// serializer per type and element is kept.
		/// </summary>
		private static readonly Hashtable _serializers = new Hashtable();

		private const string TypeAttribute = "Type";
		#endregion

		#region SerializedObject
		/// <summary>
		/// A value still held as XML. It is turned into an object on first read and the object kept
		/// here, so reading never changes the key collection.
		/// </summary>
		private class SerializedObject
		{
			public string Xml;
			public string TypeName;
			public bool Resolved;
			public object Value;
		}
		#endregion

		#region Accessors
		/// <summary>
		/// Gets a value (turning XML into an object on first read; null for a missing key or a value
		/// that cannot be read) or sets one (adding the key or replacing its value).
		/// </summary>
		public object this[string key]
		{
			get { return Get(key); }
			set { _items[key] = value; }
		}

		/// <summary>
		/// A copy of the keys, so values may be set while the keys are enumerated.
		/// </summary>
		public ICollection Keys
		{
			get { return new ArrayList(_items.Keys); }
		}

		/// <summary>
		/// The value of the key as the type it was written with.
		/// </summary>
		public object Get(string key)
		{
			return Get(key, null);
		}

		/// <summary>
		/// The value of the key converted to the type if it is not of that type already. Failures
		/// are logged and give null.
		/// </summary>
		public object Get(string key, Type type)
		{
			object value = _items[key];
			SerializedObject serialized = value as SerializedObject;
			if (serialized != null)
			{
				value = _resolve(key, serialized, type);
			}
			if (value == null || type == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			try
			{
				if (type.IsEnum)
				{
					return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
				}
				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception e)
			{
				Log.Exception(this, "Get", EventType.Serialization, "Could not convert the value to the requested type.", e, key, type);
				return null;
			}
		}

		/// <summary>
		/// Adds a value still in XML form: its element's outer XML and the name of its type (which
		/// may be empty). It is read when first asked for.
		/// </summary>
		public void AddSerializedObject(string name, string outerXml, string typeAttr)
		{
			SerializedObject serialized = new SerializedObject();
			serialized.Xml = outerXml;
			serialized.TypeName = typeAttr;
			_items[name] = serialized;
		}
		#endregion

		#region Conversion
		/// <summary>
		/// Reads the XML as the type named in it, else as the requested type, else as text.
		/// </summary>
		private object _resolve(string key, SerializedObject serialized, Type requested)
		{
			if (serialized.Resolved) return serialized.Value;

			Type type = _findType(serialized.TypeName);
			if (type == null) type = requested;
			try
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(serialized.Xml);
				XmlElement element = document.DocumentElement;
				if (type == null)
				{
					serialized.Value = element.InnerText;
				}
				else
				{
					using (XmlReader reader = new XmlNodeReader(element))
					{
						serialized.Value = _serializer(type, element.LocalName, element.NamespaceURI).Deserialize(reader);
					}
				}
				serialized.Resolved = true;
				return serialized.Value;
			}
			catch (Exception e)
			{
				Log.Exception(this, "Get", EventType.Serialization, "Could not read the serialized value.", e, key, serialized.TypeName);
				return null;
			}
		}

		private static Type _findType(string typeName)
		{
			if (typeName == null || typeName.Length == 0) return null;
			Type type = Type.GetType(typeName, false);
			if (type != null) return type;
			// A name without its assembly: look in the assemblies already loaded.
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(typeName, false);
				if (type != null) return type;
			}
			return null;
		}

		private static string _typeName(Type type)
		{
			return type.Assembly == typeof(object).Assembly ? type.FullName : type.AssemblyQualifiedName;
		}

		private static XmlSerializer _serializer(Type type, string elementName, string elementNamespace)
		{
			string cacheKey = type.AssemblyQualifiedName + "|" + elementNamespace + "|" + elementName;
			lock (_serializers)
			{
				XmlSerializer serializer = (XmlSerializer)_serializers[cacheKey];
				if (serializer == null)
				{
					XmlRootAttribute root = new XmlRootAttribute(elementName);
					root.Namespace = elementNamespace;
					serializer = new XmlSerializer(type, root);
					_serializers[cacheKey] = serializer;
				}
				return serializer;
			}
		}
		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads each child element as one value, kept as XML until asked for.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			_items.Clear();
			bool isEmpty = reader.IsEmptyElement;
			reader.Read();
			if (isEmpty) return;

			reader.MoveToContent();
			while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					string key = XmlConvert.DecodeName(reader.LocalName);
					string typeName = reader.GetAttribute(TypeAttribute);
					AddSerializedObject(key, reader.ReadOuterXml(), typeName);
				}
				else
				{
					reader.Read();
				}
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes each non-null value as an element named after its key. A value XmlSerializer
		/// cannot write is logged and left out.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			foreach (DictionaryEntry entry in _items)
			{
				string key = (string)entry.Key;
				SerializedObject serialized = entry.Value as SerializedObject;
				if (serialized != null && !serialized.Resolved)
				{
					// Never read, so it is written back as it came.
					using (XmlReader reader = XmlReader.Create(new StringReader(serialized.Xml)))
					{
						reader.MoveToContent();
						writer.WriteNode(reader, true);
					}
					continue;
				}

				object value = serialized != null ? serialized.Value : entry.Value;
				if (value == null) continue;
				try
				{
					XmlDocument document = new XmlDocument();
					using (XmlWriter valueWriter = document.CreateNavigator().AppendChild())
					{
						_serializer(value.GetType(), XmlConvert.EncodeLocalName(key), string.Empty).Serialize(valueWriter, value);
					}
					document.DocumentElement.SetAttribute(TypeAttribute, _typeName(value.GetType()));
					document.DocumentElement.WriteTo(writer);
				}
				catch (Exception e)
				{
					Log.Exception(this, "WriteXml", EventType.Serialization, "Could not serialize the value; it is left out.", e, key, value.GetType());
				}
			}
		}
		#endregion
	}
}
