/*
 * Base of a plug-in's asset class, built from the asset record or from its metadata.
 */
using Jallavik.ASM.AssetConfig;

namespace Jallavik.ASM.PluginManager
{
    public abstract class Asset
    {
        protected Asset(AssetData asset)
        {
        }

        protected Asset(AssetMetaData assetMetaData)
        {
        }
    }
}
