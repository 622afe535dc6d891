/*
 * Stand-in for Enterprise Library: a configuration section that XmlSerializer can read and write,
 * as the section's own attributes and elements; a property marked XmlIgnore stays out.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public abstract class SerializableConfigurationSection : ConfigurationSection, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            DeserializeElement(reader, false);
        }

        /// <summary>
        /// Writes what the configuration system would save for this section onto the element that
        /// XmlSerializer has started.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string xml = SerializeSection(null, "section", ConfigurationSaveMode.Modified);
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }
            using (XmlReader section = XmlReader.Create(new StringReader(xml)))
            {
                section.MoveToContent();
                while (section.MoveToNextAttribute())
                {
                    if (!IsXmlIgnored(section.LocalName))
                    {
                        writer.WriteAttributeString(section.LocalName, section.Value);
                    }
                }
                section.MoveToElement();
                if (!section.IsEmptyElement)
                {
                    section.Read();
                    while (section.NodeType != XmlNodeType.EndElement)
                    {
                        writer.WriteNode(section, false);
                    }
                }
            }
        }

        /// <summary>
        /// An attribute whose property carries XmlIgnore stays out of the XML.
        /// </summary>
        private bool IsXmlIgnored(string attributeName)
        {
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                ConfigurationPropertyAttribute attribute = (ConfigurationPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(ConfigurationPropertyAttribute));
                if (attribute != null && attribute.Name == attributeName)
                {
                    return Attribute.IsDefined(property, typeof(XmlIgnoreAttribute));
                }
            }
            return false;
        }
    }
}
