/*
 * A List of ProductSearchContentData whose three constructors forward to List: empty, copied from
 * a sequence, or preallocated to a capacity.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace Jallavik.ASM.AssetConfig
{
    public class ProductSearchContentDataList : List<ProductSearchContentData>
    {
        public ProductSearchContentDataList() : base() { }
        public ProductSearchContentDataList(IEnumerable<ProductSearchContentData> searchCollection)
            : base(searchCollection)
        { }
        public ProductSearchContentDataList(int capacity)
            : base(capacity)
        { }
    }
}
