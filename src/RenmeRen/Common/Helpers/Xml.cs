using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace RenmeRen.Common.Helpers
{
    public static class Xml
    {
        public static string Serialize<T>(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                // Writing to a StringWriter makes the XML declaration say encoding="utf-16".
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                // Throws InvalidOperationException when the XML doesn't describe a T, and
                // ArgumentNullException when xml is null.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// The markup of the element's children, without the element itself.
        /// </summary>
        public static string InnerXml(XElement element)
        {
            // Text and comment nodes are included along with child elements.
            return string.Concat(element.Nodes().Select(n => n.ToString()));
        }
    }
}
