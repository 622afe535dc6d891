/*
 * Provides the office-document search, which hands its request data unchanged to the AssetSearch
 * base.
 */
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.PluginManager;

namespace Jallavik.ASM.OfficeDocuments
{
    public class OfficeSearch : AssetSearch
    {
        protected internal OfficeSearch(AssetSearchRequestData searchData) : base(searchData)
        {
        }
    }
}
