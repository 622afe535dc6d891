/*
 * Declares FileData, an empty file record with only a parameterless constructor.
 */
using System.Xml.Serialization;
using Jallavik.ASM.AssetConfig.Utilities;

namespace Jallavik.ASM.AssetConfig
{
    public class FileData
    {
        public FileData()
        {
        }
    }
}
