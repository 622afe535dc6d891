using System;
using System.Collections.Generic;

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// NotifyForumDataList Type list. Strongly typed list collection for NotifyForumData class.
    /// </summary>
    public class NotifyForumDataList : List<NotifyForumData>
    {
        /// <summary>
        /// NotifyForumDataList()
        /// </summary>
        public NotifyForumDataList()
        {
        }
        /// <summary>
        /// NotifyForumDataList()
        /// </summary>
        public NotifyForumDataList(IEnumerable<NotifyForumData> searchCollection) : base(searchCollection)
        {
        }

        /// <summary>
        /// NotifyForumDataList()
        /// </summary>
        public NotifyForumDataList(int capacity) : base(capacity)
        {
        }
    }
}
