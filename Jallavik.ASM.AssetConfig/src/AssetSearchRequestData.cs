using System;
using System.Xml.Serialization;


namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// Represents the data required to perform an ASM search.
	/// </summary>

	[XmlType(Namespace = "urn:jallavik.assetconfig")]
	public class AssetSearchRequestData
	{
		private enQueryType _queryType;
		private enSortOrder _sortOrder;
		private enSearchOrder _searchOrder;
		private string _searchString;
		private string _clientID;
		private string _language;
		private string _assetType;
		private enSearchInstance _searchInstance;
		private SearchMetaData[] _searchMetaDataArray;
		private int _recToStart;
		private long _folderID;
		/// <summary>
		/// Create an instance of the AssetSearchRequestData class with default values.  Query all the metadata, sort on last modified,
		/// and use find all language assets.
		/// </summary>
		public AssetSearchRequestData()
		{
			_queryType = enQueryType.all;
			_sortOrder = enSortOrder.modified;
			_searchOrder = enSearchOrder.descending;
			_searchString = "";
			_clientID = "";
			_language = "";
			_assetType = "";
			_searchInstance = enSearchInstance.latest;
			_recToStart = 0;
			_folderID = 0 ;
		}
		/// <summary>
		/// Gets or sets the query type for the Search Request.  Either search the Full Text or the Title of Assets in the database.
		/// </summary>
		public enQueryType QueryType
		{
			get
			{
				return _queryType;
			}
			set
			{
				_queryType = value;
			}
		}
		/// <summary>
		/// Gets or sets the order to sort the records that are returned.
		/// </summary>
		public enSortOrder SortOrder
		{
			get
			{
				return _sortOrder;
			}
			set
			{
				_sortOrder = value;
			}
		}
		/// <summary>
		/// Gets or sets the searching order (ascending, descending)
		/// </summary>
		public enSearchOrder SearchOrder
		{
			get
			{
				return _searchOrder;
			}
			set
			{
				_searchOrder = value;
			}
		}
		/// <summary>
		/// Gets or sets the search string to use in a seach.
		/// </summary>
		public string SearchString
		{
			get
			{
				return _searchString;
			}
			set
			{
				_searchString = value;
			}
		}

		/// <summary>
		/// Gets or sets the Client ID
		/// </summary>
		public string ClientID
		{
			get
			{
				return _clientID;
			}
			set
			{
				_clientID = value;
			}
		}

		/// <summary>
		/// Gets or sets the Search Meta Data
		/// </summary>
		public SearchMetaData[] SearchMetaDataArray
		{
			get
			{
				return _searchMetaDataArray;
			}
			set
			{
				_searchMetaDataArray = value;
			}
		}

		/// <summary>
		/// Gets or sets the Language
		/// </summary>
		public string Language
		{
			get
			{
				return _language;
			}
			set
			{
				_language = value;
			}
		}
		/// <summary>
		/// Gets or sets the Asset Type
		/// </summary>
		public string AssetType
		{
			get
			{
				return _assetType;
			}
			set
			{
				_assetType = value;
			}
		}
		/// <summary>
		/// Gets or sets the Instance Type
		/// </summary>
		public enSearchInstance SearchInstance
		{
			get
			{
				return _searchInstance;
			}
			set
			{
				_searchInstance = value;
			}
		}
		/// <summary>
		/// Gets or sets the Record number to start at
		/// </summary>
		public int RecordToStart
		{
			get
			{
				return _recToStart;
			}
			set
			{
				_recToStart = value;
			}
		}

		/// <summary>
		/// Gets or sets the folder ID
		/// </summary>
		public long FolderID
		{
			get
			{
				return _folderID;
			}
			set
			{
				_folderID = value;
			}
		}


		/// <summary>
		/// Converts the values of all the search properties into a string.
		/// </summary>
		/// <returns>a string of all the search properties</returns>
		public override string ToString()
		{
			string returnValue = "enQueryType = " + _queryType + ", enSortOrder = " + _sortOrder + ", enSearchOrder" + _searchOrder;
			returnValue += ", SearchString = " + _searchString + ", ServerID = " + _clientID + ", Language = ";
			returnValue += _language + ", AssetType = " + _assetType + ", enSearchInstance = " + _searchInstance;
			return returnValue;
		}

		/// <summary>
		/// Generates a hash code based on the search query.
		/// </summary>
		/// <returns>The hash code</returns>
		public override int GetHashCode()
		{
			return _searchString.GetHashCode() + _queryType.GetHashCode() + _searchInstance.GetHashCode();
		}
	}
}
