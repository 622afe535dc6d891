/*
 * One metadata property that a plug-in supports in searches: its name, its value type and whether
 * it can be searched by range.
 */
namespace Jallavik.ASM.PluginManager
{
    public class PluginSearchMetaData
    {
        private string _metaDataName;
        private string _metaDataValueType;
        private bool _supportsRange;

        public string MetaDataName
        {
            get { return _metaDataName; }
            set { _metaDataName = value; }
        }

        public string MetaDataValueType
        {
            get { return _metaDataValueType; }
            set { _metaDataValueType = value; }
        }

        public bool SupportsRange
        {
            get { return _supportsRange; }
            set { _supportsRange = value; }
        }
    }
}
