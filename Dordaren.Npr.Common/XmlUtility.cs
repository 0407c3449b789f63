using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Dordaren.Npr.Common
{
    /// <summary>
    /// Reads and writes the values of XML elements and attributes. A missing element or attribute,
    /// or text that does not parse, gives the caller's default.
    /// </summary>
    public static class XmlUtility
    {
        public static XDocument StringToXDocument(string fromValue)
        {
            return XDocument.Parse(fromValue);
        }

        /// <summary>
        /// The first direct child of that name, or null.
        /// </summary>
        public static XElement GetChildElement(this XElement element, string name)
        {
            return element.Element(name);
        }

        public static string GetChildElementValue(this XElement element, string name,
            string defaultValue)
        {
            XElement child = element.Element(name);

            return child == null ? defaultValue : child.Value;
        }

        /// <summary>
        /// Reads the dates of the feeds (such as "Tue, 05 Mar 2013 10:00:00 -0500", converted to
        /// local time) and the round-trip form that SetChildElement writes.
        /// </summary>
        public static DateTime GetChildElementValue(this XElement element, string name,
            DateTime defaultValue)
        {
            DateTime value;

            if (DateTime.TryParse(GetChildElementValue(element, name, null),
                CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value))
            {
                return value;
            }

            return defaultValue;
        }

        public static int GetChildElementValue(this XElement element, string name,
            int defaultValue)
        {
            int value;

            if (int.TryParse(GetChildElementValue(element, name, null),
                NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            return defaultValue;
        }

        /// <summary>
        /// The value of the first child of that name whose attribute has the given value, such as
        /// the link element of type "html".
        /// </summary>
        public static string GetChildElementValue(this XElement element, string name,
            string attributeName, string attributeValue, string defaultValue)
        {
            XElement child = element.Elements(name).FirstOrDefault(
                e => (string)e.Attribute(attributeName) == attributeValue);

            return child == null ? defaultValue : child.Value;
        }

        public static string GetAttributeValue(this XElement element, string name,
            string defaultValue)
        {
            XAttribute attribute = element.Attribute(name);

            return attribute == null ? defaultValue : attribute.Value;
        }

        /// <summary>
        /// Sets the value of the child of that name, adding it when missing; a null value removes
        /// the child.
        /// </summary>
        public static void SetChildElement(this XElement element, string name, string value)
        {
            element.SetElementValue(name, value);
        }

        public static void SetChildElement(this XElement element, string name, DateTime value)
        {
            element.SetElementValue(name, value.ToString("o", CultureInfo.InvariantCulture));
        }

        public static void SetChildElement(this XElement element, string name, double value)
        {
            element.SetElementValue(name, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
