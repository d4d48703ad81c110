using System;
using System.Linq;
using System.Xml;
using System.Collections;
using System.ComponentModel;

namespace NCore.Serializers
{
    /// <summary>
    /// Replacement for XmlSerializer using a custom data serialization format
    /// </summary>
    public class XmlSerializer : NSerializer
    {
        /// <summary>
        /// Serializes any object into an XML. While this is comparable to Xml Serialization, it does not support any object features as is (like IList, IDictionary, NameValueCollection ...) and it does not support circular references.
        /// </summary>
        public override string Serialize(Type type, object data)
        {
            var document = new XmlDocument();
            var element = (XmlElement)document.AppendChild(document.CreateElement("Data"));

            OnSerialize(type, data, document, element);

            return document.InnerXml;
        }

        void OnSerialize(Type type, object data, XmlDocument document, XmlElement element)
        {
            // Order matters: arrays first, then registered formatters, which must win over the
            // primitive check for structs like Guid, then primitives, then public fields.
            if (type.IsArray)
                OnSerializeArray(type, data, document, element);
            else if (IsFormatted(type))
                OnSerializeFormatter(type, data, document, element);
            else if (IsPrimitive(type))
                OnSerializePrimitive(type, data, document, element);
            else
                OnSerializeObject(type, data, document, element);
        }

        void OnSerializePrimitive(Type type, object data, XmlDocument document, XmlElement element)
        {
            element.AppendChild(document.CreateTextNode(GetValue(data)));
        }

        void OnSerializeArray(Type type, object data, XmlDocument document, XmlElement element)
        {
            type = type.GetElementType();

            // A null array is written as an empty "Data" element with no "Item" children, so it
            // reads back as a zero-length array, not null.
            foreach (object child in (data ?? new ArrayList()) as IEnumerable)
            {
                var childElement = (XmlElement)element.AppendChild(document.CreateElement("Item"));

                OnSerialize(type, child, document, childElement);
            }
        }

        void OnSerializeObject(Type type, object data, XmlDocument document, XmlElement element)
        {
            // Only public fields are written; properties are skipped, and there is no cycle
            // detection, so a self-referencing field recurses until the stack overflows. A null
            // object is written as an empty element, so it reads back as a new instance.
            if (data == null)
                return;

            var childMembers = type.GetFields().Select(field => new { Name = field.Name, Value = field.GetValue(data), Type = field.FieldType });

            foreach (var child in childMembers)
            {
                // Field names become element names, so each field turns into one child element
                // holding its value.
                var childElement = (XmlElement)element.AppendChild(document.CreateElement(child.Name));

                OnSerialize(child.Type, child.Value, document, childElement);
            }
        }

        void OnSerializeFormatter(Type type, object value, XmlDocument document, XmlElement element)
        {
            var formatter = formatters[type];
            var formatted = formatter.Format(value);

            foreach (var x in formatted)
                element.SetAttribute(x.Key, x.Value);
        }

        /// <summary>
        /// Parses a serialized object, inverse of Serialize
        /// </summary>
        public override object Deserialize(Type type, string data)
        {
            // Null, empty or whitespace input yields a default instead of throwing: an empty
            // array, an empty string, or a new instance built by Activator.
            if (string.IsNullOrWhiteSpace(data))
                return GetDefault(type);

            var document = new XmlDocument();
            // With no resolver, external entities and DTDs in the input are not fetched.
            document.XmlResolver = null;

            document.LoadXml(data);
            // Assumes the first node is the root element; input starting with an XML declaration
            // or comment makes this cast throw InvalidCastException.
            return OnDeserialize(type, (XmlElement)document.FirstChild);
        }


        object OnDeserialize(Type type, XmlElement element)
        {
            if (type.IsArray)
                return OnDeserializeArray(type, element);
            else if (IsFormatted(type))
                return OnDeserializeFormatter(type, element);
            else if (IsPrimitive(type))
                return OnDeserializePrimitive(type, element);
            else
                return OnDeserializeObject(type, element);
        }

        object OnDeserializePrimitive(Type type, XmlElement element)
        {
            // Text is converted with the current culture, so numbers and dates written on one
            // culture may fail to parse on another.
            return TypeDescriptor.GetConverter(type).ConvertFromString(element.InnerText);
        }

        object OnDeserializeArray(Type type, XmlElement element)
        {
            type = type.GetElementType();

            var result = Array.CreateInstance(type, element.ChildNodes.Count);

            int i = 0;
            // Every child node is cast to XmlElement, so whitespace or text nodes between items
            // would throw.
            foreach (XmlElement child in element.ChildNodes)
                result.SetValue(OnDeserialize(type, child), i++);

            return result;
        }

        object OnDeserializeFormatter(Type type, XmlElement node)
        {
            var formatter = formatters[type];
            var values = node.Attributes.OfType<XmlAttribute>().Select(attr => new { Name = attr.Name, Value = attr.Value });

            return formatter.Parse(values.ToDictionary(x => x.Name, x => x.Value));
        }

        object OnDeserializeObject(Type type, XmlElement element)
        {
            var result = Activator.CreateInstance(type);
            // The join is on exact name, so fields with no matching element keep their constructor
            // values and unknown elements are ignored.
            var members = type.GetFields().Join(element.ChildNodes.OfType<XmlElement>(), field => field.Name, child => child.Name, (field, child) => new { Type = field.FieldType, Node = child, Setter = field });

            foreach (var member in members)
                member.Setter.SetValue(result, OnDeserialize(member.Type, member.Node));

            return result;
        }



        bool IsFormatted(Type type)
        {
            return formatters.ContainsKey(type);
        }

        bool IsPrimitive(Type type)
        {
            // Value types that convert from text count as primitive, enums and nullables included;
            // other structs are written field by field. Only string among classes is primitive.
            return !type.IsArray && (!type.IsClass && TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string)) || type == typeof(string));
        }

        string GetValue(object value)
        {
            // Null becomes empty text, so a null string reads back as an empty string.
            return value == null ? string.Empty : value.ToString();
        }

        object GetDefault(Type type)
        {
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            else if (typeof(string) == type)
                return string.Empty;
            else
                return Activator.CreateInstance(type);
        }
    }
}
