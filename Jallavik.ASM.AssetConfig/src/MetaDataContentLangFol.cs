/*
 * Carries one metadata record's locating details on top of what MetaDataForFile holds: a content
 * ID, a language number, a folder path, an asset ID and a database name. Every property reads and
 * writes its backing field directly, with no checks or conversion, so callers fill the record
 * after the parameterless constructor.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.Xml.Serialization;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// Holds metadata associated with folder path language id and content id
	/// </summary>
	public class MetaDataContentLangFol : MetaDataForFile
	{
		/// <summary>
		/// The numeric fields start at 0 and the three strings start as null, since the constructor
		/// assigns nothing; reading FolderPath, AssetID or Database before setting them returns
		/// null, not an empty string.
		/// </summary>
		private long _contentID;
		private int _contentLanguage;
		private string _folderPath;
		private string _assetid;
		private string _database;

		#region Public properties

        /// <summary>
        /// Gets or sets the ContentId for the MetaData object.
        /// </summary>
		public long ContentId
		{
			get { return _contentID; }
            set { _contentID = value; }
		}

        /// <summary>
        /// Gets or sets the content language for the MetaData object.
        /// </summary>
		public int ContentLanguage
		{
			get { return _contentLanguage; }
            set { _contentLanguage = value; }
		}

        /// <summary>
        /// Gets or sets the folder path for the MetaData object.
        /// </summary>
		public string FolderPath
		{
			get { return _folderPath; }
			set { _folderPath = value; }
		}
        /// <summary>
        /// Get and set the asset ID for the MetaData object.
        /// </summary>
        public string AssetID
        {
            get { return _assetid; }
            set { _assetid = value; }
        }
        /// <summary>
        /// Get and set the CMS database name.
        /// </summary>
        public string Database
        {
            get { return _database; }
            set { _database = value; }
        }
		#endregion

		#region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
		public MetaDataContentLangFol()
		{
		}

		#endregion
	}
}
