namespace Jallavik.ASM.UnknownDocuments
{
    using Jallavik.ASM.AssetConfig;
    using Jallavik.ASM.PluginManager;

    /// <summary>
    /// Custom extension of Search, used to provide custom search functionlity.
    /// </summary>
    public class UnknownSearch : AssetSearch
    {
        /// <summary>
        /// Constructor for the search.
        /// </summary>
        /// <param name="searchData">The search data.</param>
        protected internal UnknownSearch(AssetSearchRequestData searchData)
            : base(searchData)
        { }
    }
}
