namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// Represents a filter piece of metadata to use in a search.  Contains the comparison, metadata name, low value, and high value.
	/// </summary>

	public class SearchMetaData
	{
		private enComparision _comparisonType;
		private string _metaDataType;
		private string _metaDataValue1;
		private string _metaDataValue2;
		/// <summary>
		/// Initializes a new instance of the SearchMetaData class with default parameters.
		/// </summary>
		public SearchMetaData()
		{
			_comparisonType = enComparision.Equals;
			_metaDataType = "";
			_metaDataValue1 = "";
		}
		/// <summary>
		/// Gets or sets the data comparison type to search on.
		/// </summary>
		public enComparision CompareType
		{
			get
			{
				return _comparisonType;
			}
			set
			{
				_comparisonType = value;
			}
		}
		/// <summary>
		/// Gets or sets the MetaData type to search on.
		/// </summary>
		public string MetaDataName
		{
			get
			{
				return _metaDataType;
			}
			set
			{
				_metaDataType = value;
			}
		}
		/// <summary>
		/// Gets or sets the low value to base a search on.
		/// </summary>
		public string MetaDataLowValue
		{
			get
			{
				return _metaDataValue1;
			}
			set
			{
				_metaDataValue1 = value;
			}
		}
		/// <summary>
		/// Gets or sets the high value to base a search on.
		/// </summary>
		public string MetaDataHighValue
		{
			get
			{
				return _metaDataValue2;
			}
			set
			{
				_metaDataValue2 = value;
			}
		}
	}
}
