/*
 * A List of SearchData hits that also carries two flags about the wider result set: whether it
 * went past a record limit and whether more records match. The flags are plain stored booleans,
 * set by whoever fills the list, and adding or removing items never changes them.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// This structure defines the search data list class
	/// </summary>
	public class SearchDataList : List<SearchData>
	{
		private bool _hasMoreThanRecLimit;
		private bool _hasMoreRecords;

		/// <summary>
		/// Default constructor to the search data list class
		/// </summary>
		public SearchDataList()
		{
			_hasMoreThanRecLimit = false;
			_hasMoreRecords = false;
		}

		/// <summary>
		/// Constructor that takes a capacity size as an argument.  This will create a list
		/// of the specified size.
		/// </summary>
		/// <param name="capacity">The number of elements that are initially allowed.</param>
		public SearchDataList(int capacity) : base(capacity) 
		{
			_hasMoreThanRecLimit = false;
			_hasMoreRecords = false;
		}

		/// <summary>
		/// Constructor that accepts an IEnumerable collection of SearchData objects as a
		/// parameter.
		/// </summary>
		/// <param name="collection">An IEnumerable collection of SearchData objects.</param>
		public SearchDataList(IEnumerable<SearchData> collection) : base(collection)
		{
			// Every constructor clears both flags, so even a list copied from another
			// SearchDataList starts with them false, because base(collection) copies only the
			// items.
			_hasMoreThanRecLimit = false;
			_hasMoreRecords = false;
		}

		/// <summary>
		/// This indicates that the size of the result set is greater than the caching limit.
		/// </summary>
		public bool SearchNeedsCaching
		{
			get 
			{
				// Backed by _hasMoreThanRecLimit despite the different name.
				return _hasMoreThanRecLimit;
			}
			set 
			{
				_hasMoreThanRecLimit = value;
			}
		}
		/// <summary>
		/// This property indicates whether more records fall within the filtering criteria.
		/// </summary>
		public bool HasMoreRecords
		{
			get 
			{
				return _hasMoreRecords;
			}
			set 
			{
				_hasMoreRecords = value;
			}
		}
	}
}
