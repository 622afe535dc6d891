/*
 * Holds an asset's descriptive details (name, client ID, asset ID, language, type and parent
 * folder path) as string fields behind read/write properties, and XML serialization places the
 * type in the urn:jallavik.assetconfig namespace. A new instance starts with every field set to an
 * empty string rather than null. The copy constructor reads each value through the source's public
 * properties into a separate instance. ToString joins the fields into one line for display.
 */
using System;
using System.Xml.Serialization;

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// XmlSerializer needs the public parameterless constructor below, and it serializes the six
    /// public read/write properties rather than the protected fields behind them.
    /// </summary>
    [XmlTypeAttribute(Namespace = "urn:jallavik.assetconfig")]
    public class AssetMetaData
    {
        #region - Instance Variables -

        protected String m_assetName;
        protected String m_clientID;
        protected String m_assetID;
        protected String m_language;
        protected String m_assetType;
        protected String m_folderPath;

        #endregion

        #region - Constructors -

        /// <summary>
        /// Constructor for assetmetadata
        /// </summary>
        public AssetMetaData()
        {
            // Empty strings here mean a fresh instance never returns null from a property until a
            // caller sets one. The setters accept null without any check.
            m_assetName = "";
            m_clientID = "";
            m_assetID = "";
            m_language = "";
            m_assetType = "";
            m_folderPath = "";
        }

        /// <summary>
        /// Copy Constructor forAssetMetaData
        /// </summary>
        /// <param name="assetMetaData">Asset Metadata to copy</param>
        public AssetMetaData(AssetMetaData assetMetaData)
        {
            // The source must not be null, because its properties are read directly. Strings are
            // immutable, so sharing the references still gives an independent copy.
            m_assetName = assetMetaData.AssetName;
            m_clientID = assetMetaData.ClientID;
            m_assetID = assetMetaData.AssetID;
            m_language = assetMetaData.Language;
            m_assetType = assetMetaData.AssetType;
            m_folderPath = assetMetaData.ParentFolderPath;
        }

        #endregion

        #region - Public Properties -

        /// <summary>
        /// Name of the Asset
        /// </summary>
        public String AssetName
        {
            get { return m_assetName; }
            set { m_assetName = value; }
        }

        /// <summary>
        /// Client ID of the Asset
        /// </summary>
        public String ClientID
        {
            get { return m_clientID; }
            set { m_clientID = value; }
        }

        /// <summary>
        /// AssetID associated with the Asset
        /// </summary>
        public String AssetID
        {
            get { return m_assetID; }
            set { m_assetID = value; }
        }

        /// <summary>
        /// Language associated with this Asset
        /// </summary>
        public String Language
        {
            get { return m_language; }
            set { m_language = value; }
        }

        /// <summary>
        /// The Asset Type
        /// </summary>
        public String AssetType
        {
            get { return m_assetType; }
            set { m_assetType = value; }
        }

        /// <summary>
        /// The Folder Path in which the asset is present
        /// </summary>
        public String ParentFolderPath
        {
            get { return m_folderPath; }
            set { m_folderPath = value; }
        }

        #endregion

        #region - Public Methods -

        /// <summary>
        /// Returns a string representation of AssetMetData
        /// </summary>
        /// <returns>String with AssetMetaData Information</returns>
        public override String ToString()
        {
            // For example, name "logo" and client "C1" start the text as "Name = logo, ClientID =
            // C1 , AssetID = ", followed by the remaining values in the same pattern.
            String ret = "Name = " + m_assetName + ", ClientID = " + m_clientID + " , AssetID = " + m_assetID;
            ret += " ,Language = " + m_language + ", AssetType = " + m_assetType;

            return ret;
        }

        #endregion
    }

}
