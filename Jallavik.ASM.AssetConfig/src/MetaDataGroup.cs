/*
 * Keeps an ordered group of metadata entries in a BaseDataList, reached by index, by Count() and
 * through Convert. The indexer stores plain objects, but Convert casts each one to FileMetaData.
 * Assigning Convert appends its entries after any existing ones instead of replacing them.
 */
namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// This structure defines the meta data group class
	/// </summary>
	public class MetaDataGroup
	{
        protected BaseDataList pluginMetaDatas;

        /// <summary>
        /// Default constructor for the meta data group class
        /// </summary>
        public MetaDataGroup()
        {
            pluginMetaDatas = new BaseDataList();
        }

        /// <summary>
        /// Default indexer operator for the meta data group class
        /// </summary>
        public object this[int idx]
        {
            get
            {
                if(idx > -1 && idx < pluginMetaDatas.Count) 
                {
                    return pluginMetaDatas[idx];
                }
                else
                {
                    throw new System.InvalidOperationException("[MetaDataGroup.set_Item] Index out of range");
                }
            }
            set
            {
                // Writes accept indexes 0 through Count: an index inside the range replaces an
                // entry, and Count itself appends. With 3 items, setting [3] adds a fourth, while
                // [4] or [-1] throws InvalidOperationException.
                if(idx > -1 && idx < pluginMetaDatas.Count) 
                {
                    pluginMetaDatas[idx] = value;
                }
                else if (idx == pluginMetaDatas.Count) 
                {
                    pluginMetaDatas.Add(value);
                }
                else
                {
                    throw new System.InvalidOperationException("[MetaDataGroup.get_Item] Index out of range");
                }
            }
        }
    
		/// <summary>
		/// This identifier sets or gets the MetaData objects
		/// </summary>
		public FileMetaData[] Convert
		{
			get
			{
				// A fresh array is built on each read, so editing it leaves the group unchanged;
				// any stored item that is not a FileMetaData throws InvalidCastException here.
				int count = pluginMetaDatas.Count;
				FileMetaData[] n = new FileMetaData[count];
				for(int c = 0; c < count; c++)
				{
					n[c] = (FileMetaData)pluginMetaDatas[c];
				}
				return n;
			}
			set
			{
				foreach(FileMetaData m in value)
				{
					pluginMetaDatas.Add(m);
				}
			}
		}

        /// <summary>
        /// This function gets a count of items in the metadata group
        /// </summary>
        /// <returns>Count of items in the metadata group</returns>
        public int Count()
        {
            return(pluginMetaDatas.Count);
        }
	}
}
