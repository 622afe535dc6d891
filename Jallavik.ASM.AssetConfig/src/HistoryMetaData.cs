/*
 * Asset metadata for history entries, serialized to XML in the urn:jallavik.assetconfig namespace,
 * adding one string property to AssetMetaData.
 */
using System.Xml.Serialization;


namespace Jallavik.ASM.AssetConfig
{
    [XmlTypeAttribute(Namespace = "urn:jallavik.assetconfig")]
    public class HistoryMetaData : AssetMetaData
    {
        protected string m_nonPathPart;

        public HistoryMetaData() : base()
        {
            m_nonPathPart = "";
        }

        /// <summary>
        /// NonPathPart is reset to empty even when the source is itself a HistoryMetaData, since
        /// the base constructor takes an AssetMetaData.
        /// </summary>
        public HistoryMetaData(AssetMetaData assetMetaData) : base(assetMetaData)
        {
            m_nonPathPart = "";
        }

        public string NonPathPart
        {
            get { return m_nonPathPart; }
            set { m_nonPathPart = value; }
        }

    }
}
