/*
 * Holds one metadata name and value for a file, with the metadata type kept as a separate string.
 */
using System.Xml.Serialization;

namespace Jallavik.ASM.AssetConfig
{
    public class MetaDataForFile
    {
        private string _metaname;
        /// <summary>
        /// Typed as object, so any value can be stored, and MetaDataType is never checked against
        /// it. With no constructor setting values, all three fields start null.
        /// </summary>
        private object _metaValue;
        private string _metaDataType;
        public string MetaName
        {
            get
            {
                return _metaname;
            }
            set
            {
                _metaname = value;
            }
        }
        public object MetaValue
        {
            get
            {
                return _metaValue;
            }
            set
            {
                _metaValue = value;
            }
        }

        public string MetaDataType
        {
            get
            {
                return _metaDataType;
            }
            set
            {
                _metaDataType = value;
            }
        }
    }
}
