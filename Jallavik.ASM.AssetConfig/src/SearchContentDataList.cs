using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// Type-safe list of SearchContentData objects
    /// </summary>
    public class SearchContentDataList : List<SearchContentData>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SearchContentDataList() : base() { }

        /// <summary>
        /// Constructor that accepts an IEnumerable collection of SearchContentData objects as argument.
        /// </summary>
        /// <param name="searchCollection">An IEnumerable collection of SearchContentData objects.</param>
        public SearchContentDataList(IEnumerable<SearchContentData> searchCollection)
            : base(searchCollection)
        { }

        /// <summary>
        /// Constructor that accepts an initial capacity to create a list of a certain size.
        /// </summary>
        /// <param name="capacity">The number of elements that the initial internal data structure can hold.</param>
        public SearchContentDataList(int capacity)
            : base(capacity)
        { }
    }


}
