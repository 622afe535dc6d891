/*
 * Base of a plug-in's search class, built from the search request.
 */
using Jallavik.ASM.AssetConfig;

namespace Jallavik.ASM.PluginManager
{
    public abstract class AssetSearch
    {
        protected AssetSearch(AssetSearchRequestData searchData)
        {
        }
    }
}
