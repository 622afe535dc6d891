/*
 * Stand-in for Enterprise Library: a configuration section that XmlSerializer can read and write,
 * as the section's own attributes and elements.
 */
using System.Configuration;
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

        public void WriteXml(XmlWriter writer)
        {
            SerializeElement(writer, false);
        }
    }
}
