/*
 * Holds one history entry of a document: its file name, revision, label, ID, language and a
 * download link. It is created either empty or from an asset and one of its revisions, and
 * serialized in the urn:jallavik.assetconfig XML namespace.
 */
using System;
using System.Xml.Serialization;

namespace Jallavik.ASM.AssetConfig
{
    [XmlType(Namespace = "urn:jallavik.assetconfig")]
    public class HistoryData
    {
        private string _fileName;
        private string _version;
        private string _label;
        private string _id;
        private string _downloadUrl;
        private string _language;

        public HistoryData()
        {
            // Every field starts as an empty string, so ToString never prints "null" text for a
            // fresh object.
            _fileName = "";
            _version = "";
            _label = "";
            _id = "";
            _downloadUrl = "";
            _language = "";
        }

        /// <summary>
        /// FileName and Language come from the asset; Version, Label and ID come from the revision.
        /// The page name is appended directly to appPath, so appPath needs its trailing slash. For
        /// example, appPath /app/, ID 42 and version 3 give
        /// /app/DownloadAsset.aspx?history=true&amp;ID=42&amp;version=3.
        /// </summary>
        public HistoryData(AssetData asset, AssetRevision assetRev, string appPath)
        {
            _fileName = asset.Handle;
            _version = assetRev.Handle;
            _label = assetRev.Label;
            _id = assetRev.ID;
            _language = asset.Language;
            _downloadUrl = appPath + "DownloadAsset.aspx?history=true&ID=" + _id + "&version=" + _version;
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// Can be set on its own, so after ID or Version change it may no longer match them.
        /// </summary>
        public string Url
        {
            get
            {
                return _downloadUrl;
            }
            set
            {
                _downloadUrl = value;
            }
        }
        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        public override string ToString()
        {
            return "FileName = " + _fileName + ", Version =" + _version +
                    ", Label = " + _label + ", ID= " + _id + ", DownloadURL = " + _downloadUrl + ", Language = " + _language;
        }
    }
}
