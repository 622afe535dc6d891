/*
 * Base of a plug-in's history class, built from the asset record and, optionally, the part of a
 * revision's location that is not a path.
 */
using Jallavik.ASM.AssetConfig;

namespace Jallavik.ASM.PluginManager
{
    public abstract class History
    {
        protected History(AssetData asset, string nonPathPart)
        {
        }

        protected History(AssetData asset)
        {
        }
    }
}
