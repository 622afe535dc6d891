/*
 * Shared static helpers: three process-wide reader/writer locks, each also exposed through a
 * property, a case-insensitive lookup from a name to a static field value, and a builder for the
 * history XML path. The locks are static, so every caller in the AppDomain synchronizes on the
 * same instances.
 */
using System;
using System.Reflection;
using System.Threading;

namespace Jallavik.ASM.AssetConfig
{
    public class DataUtil
    {
        public static ReaderWriterLock assetConfigRwl = new ReaderWriterLock();
        public static ReaderWriterLock assetHistoryRwl = new ReaderWriterLock();
        public static ReaderWriterLock assetMgtConfigRwl = new ReaderWriterLock();

        public DataUtil()
        {
        }

        /// <summary>
        /// Scans every public field of t, comparing names case-insensitively, so "FOO" matches a
        /// field named "foo". Returns the first match's static value, or enSearchMeta.searchNone
        /// when nothing matches, whatever type t is.
        /// </summary>
        public static object StringToEnum(Type t, string Value)
        {
            foreach (FieldInfo fi in t.GetFields())
            {
                if (fi.Name.ToLower() == Value.ToLower())
                {
                    return fi.GetValue(null);
                }
            }

            return enSearchMeta.searchNone;
        }

        public static string dmsAssetHistoryXml = "/AssetHistory.xml";
        /// <summary>
        /// Appends with no separator check: "C:/data" gives "C:/data/AssetHistory.xml", and a path
        /// ending in a slash gets a doubled slash.
        /// </summary>
        public static string MakeHistoryXml(string path)
        {
            return path += dmsAssetHistoryXml;
        }

        public static ReaderWriterLock AssetConfigRW
        {
            get
            {
                return assetConfigRwl;
            }
        }

        public static ReaderWriterLock AssetHistoryRW
        {
            get
            {
                return assetHistoryRwl;
            }
        }

        public static ReaderWriterLock AssetMgtConfigRW
        {
            get
            {
                return assetMgtConfigRwl;
            }
        }
    }
}
