/*
 * Describes one content item for asset search: identity, language, descriptive text, folder
 * placement, publishing dates, taxonomy, size, permissions and asset details. The constructor
 * gives nearly every field a starting value, so most string properties read as empty rather than
 * null until assigned. Each property then reads or writes its field directly. XmlConfigName alone
 * changes what it stores, turning spaces into underscores. ProductSearchContentData inherits these
 * fields and defaults.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.Xml.Serialization;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Jallavik.ASM.AssetConfig
{
	using System;

	/// <summary>
	/// Returns and sets information on a content data piece
	/// </summary>
	public class SearchContentData
	{
		/// <summary>
		/// Several backing field names differ from their property: _contentHtml backs Html, _size
		/// backs FileSize, _revNumber backs Revision and _application backs ApplicationName.
		/// </summary>
		private string _contentHtml;
		private long _contentID;
		private int _contentLanguage;
		private string _contentTitle;
		private int _contentType;
		private string _summary;
		private string _author;
		private string _keywords;
		private string _comments;
		private string _category;
		private string _assetPubFile;
        private string _company;
        private string _manager;
        private string _template;
        private string _revNumber;
        private string _application;
        private string _lastAuthor;
        private long _folderID;
        private string _quickLink;
        private bool _isPrivate;
        /// <summary>
        /// _metacount is a plain stored number behind MetaCount; it is not computed from any
        /// metadata collection.
        /// </summary>
        private int _metacount;
        private string _folderPath;
		private string _folderName;
		private string _searchFolderPath;
		private DateTime _goLiveDate;
		private DateTime _expiryDate;
		private int _expiryAction;
		private DateTime _dateCreated;
		private DateTime _dateModified;
		private string _taxanomyCategory;
        private string _disabledTaxonomyCategory;
		/// <summary>
		/// _size is an int, so FileSize tops out at Int32.MaxValue (2,147,483,647), whereas
		/// SearchData.Size is a long.
		/// </summary>
		private int _size;
		private long _inheritPermissionsFrom;
		private int _searchable;
		private int _libraryType;
		private long _xmlconfigid;
		private string _xmlconfigName;
		private string _assetId;
		private string _assetVersion;
		private string _tags;
		private int _contentSubType;

		/// <summary>
		/// Sets the starting values: numbers mostly 0 and strings mostly empty, except Language
		/// 1033, Type 1, Searchable 1, Author "Not specified" and Revision "0.1".
		/// </summary>
		public SearchContentData()
		{
			_contentHtml = ""; 
			_contentID = 0; 
			_contentLanguage = 1033; 
			_contentTitle = "";
			_contentType = 1; 
			_summary = "";
			_author = "Not specified";
			_keywords = "";
			_comments = ""; 
			_category = "";
			_assetPubFile = "";
			_company = "";
            _template = "";
			this._manager = "";
			this._application = "";
			this._revNumber = "0.1";
            _folderID = 0;
            _quickLink = "";
            _isPrivate = false;
            _metacount = 0;
            _folderPath = "";
			_folderName = "";
			_searchFolderPath = "";
			// GoLiveDate starts at DateTime.MinValue and ExpiryDate at DateTime.MaxValue, so an
			// unset record spans the whole DateTime range: any moment compares as on or after
			// go-live and on or before expiry.
			_goLiveDate = DateTime.MinValue;
			_expiryDate = DateTime.MaxValue; 
			_expiryAction = 0;
			// Both timestamps come from separate DateTime.UtcNow reads, so they carry
			// DateTimeKind.Utc, and DateModified can be a few ticks later than DateCreated.
			_dateCreated = DateTime.UtcNow;
			_dateModified = DateTime.UtcNow;
			_taxanomyCategory = "";
			_size = 0;
			_inheritPermissionsFrom = 0;
			// Searchable is an int rather than a bool and starts at 1; _libraryType and
			// _contentSubType are assigned last, both to 0.
			_searchable = 1;		
			_xmlconfigid = 0;
			_xmlconfigName = "";
			_assetId = "";
			_assetVersion = "";
			_tags = "";
			_libraryType = 0;
			_contentSubType = 0;
		}

		#region Public properties

        /// <summary>
        /// Gets or sets the content HTML.
        /// </summary>
        public string Html
        {
            get { return _contentHtml; }
            set { _contentHtml = value; }
        }

        /// <summary>
        /// Gets or sets the content ID.
        /// </summary>
        public long ID
        {
            get { return _contentID; }
            set { _contentID = value; }
        }

        /// <summary>
        /// Gets or sets the content language.
        /// </summary>
        public int Language
        {
            // Language is a plain int with no range check; a new record reports 1033 until it is
            // assigned.
            get { return _contentLanguage; }
            set { _contentLanguage = value; }
        }

        /// <summary>
        /// Gets or sets the content title.
        /// </summary>
        public string Title
        {
            get { return _contentTitle; }
            set { _contentTitle = value; }
        }

        /// <summary>
        /// Gets or sets the content type.
        /// </summary>
        public int Type
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        /// <summary>
        /// Gets or sets the content summary.
        /// </summary>
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }

        /// <summary>
        /// Gets or sets the content author.
        /// </summary>
        public string Author
        {
            // Author starts as "Not specified" rather than empty, so a check for a blank string
            // does not detect an unset author.
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// Gets or sets the list of content keywords.
        /// </summary>
        public string KeyWords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        /// <summary>
        /// Gets or sets the content comments.
        /// </summary>
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// Gets or sets the content category.
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// Gets or sets the content collection.
        /// </summary>
        public string AssetPubFile
        {
            get { return _assetPubFile; }
            set { _assetPubFile = value; }
        }

        /// <summary>
        /// Gets or sets the content company.
        /// </summary>
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        /// <summary>
        /// Gets or sets the content manager.
        /// </summary>
        public string Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }

        /// <summary>
        /// Gets or sets the content template.
        /// </summary>
        public string Template
        {
            get { return _template; }
            set { _template = value; }
        }    

        /// <summary>
        /// Gets or sets the content revision.
        /// </summary>
        public string Revision
        {
            // Revision is stored as text starting at "0.1", so it compares as a string, not as a
            // number.
            get { return _revNumber; }
            set { _revNumber = value; }
        }

        /// <summary>
        /// Gets or sets the content application name.
        /// </summary>
        public string ApplicationName
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// Gets or sets the content last author.
        /// </summary>
        public string LastAuthor
        {
            // Unlike most string properties here, LastAuthor returns null on a new record, because
            // the constructor never assigns _lastAuthor.
            get { return _lastAuthor; }
            set { _lastAuthor = value; }
        }

        /// <summary>
        /// Gets or sets the content folder ID.
        /// </summary>
        public long FolderID
        {
            get { return _folderID; }
            set { _folderID = value; }
        }

        /// <summary>
        /// Gets or sets the content quicklink.
        /// </summary>
        public string QuickLink
        {
            get { return _quickLink; }
            set { _quickLink = value; }
        }

        /// <summary>
        /// Gets or sets flag that indicates whether the content is private or not.
        /// </summary>
        public bool IsPrivate
        {
            // IsPrivate is the only bool flag on this type; Searchable, by contrast, is an int.
            get { return _isPrivate; }
            set { _isPrivate = value; }
        }

        /// <summary>
        /// Gets or sets the meta group count.
        /// </summary>
        public int MetaCount
        {
            get { return _metacount; }
            set { _metacount = value; }
        }

        /// <summary>
        /// Gets or sets the folder path of the content.
        /// </summary>
        public string FolderPath
        {
            // FolderPath, FolderName and SearchFolderPath are three independent strings; setting
            // one does not update the others.
            get { return _folderPath; }
            set { _folderPath = value; }
        }

        /// <summary>
        /// Gets or sets the name of the folder.
        /// </summary>
        public string FolderName
        {
            get { return _folderName; }
            set { _folderName = value; }
        }

        /// <summary>
        /// Gets or sets the folder search path of the content.
        /// </summary>
        public string SearchFolderPath
        {
            get { return _searchFolderPath; }
            set { _searchFolderPath = value; }
        }

        /// <summary>
        /// Gets or sets the live date for the content.
        /// </summary>
        public DateTime GoLiveDate
        {
            get { return _goLiveDate; }
            set { _goLiveDate = value; }
        }

        /// <summary>
        /// Gets or sets the expiry date for the content.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        /// <summary>
        /// Gets or sets the expiry action for the content.
        /// </summary>
        public int ExpiryAction
        {
            get { return _expiryAction; }
            set { _expiryAction = value; }
        }

        /// <summary>
        /// Gets or sets the created date for the content.
        /// </summary>
        public DateTime DateCreated
        {
            // Neither timestamp changes when other properties are set, so DateModified moves only
            // when a caller assigns it.
            get { return _dateCreated; }
            set { _dateCreated = value; }
        }

        /// <summary>
        /// Gets or sets the modified date for the content.
        /// </summary>
        public DateTime DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }

        /// <summary>
        /// Gets or sets the list of taxonomy categories for the content.
        /// </summary>
        public string TaxonomyCategory
        {
            get { return _taxanomyCategory; }
            set { _taxanomyCategory = value; }
        }

        /// <summary>
        /// Gets or sets the list of disabled taxonomy categories for the content.
        /// </summary>
        public string DisabledTaxonomyCategory
        {
            // Starts as null, since the constructor sets _taxanomyCategory but not
            // _disabledTaxonomyCategory.
            get { return _disabledTaxonomyCategory; }
            set { _disabledTaxonomyCategory = value; }
        }

        /// <summary>
        /// Gets or sets the file size.
        /// </summary>
        public int FileSize
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Gets or sets who the content will inherit permissions from.
        /// </summary>
        public long InheritPermissionsFrom
        {
            get { return _inheritPermissionsFrom; }
            set { _inheritPermissionsFrom = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the content is searchable or not.
        /// </summary>
        public int Searchable
        {
            // Any int is kept, not only 0 or 1; a new record starts at 1.
            get { return _searchable; }
            set { _searchable = value; }
        }

        /// <summary>
        /// Gets or sets the type of the library for the content.
        /// </summary>
        public int LibraryType
        {
            get { return _libraryType; }
            set { _libraryType = value; }
        }

        /// <summary>
        /// Gets or sets the XML config ID for the content.
        /// </summary>
        public long XmlConfigID
        {
            // XmlConfigID and XmlConfigName are stored separately; setting one does not look up or
            // change the other.
            get { return _xmlconfigid; }
            set { _xmlconfigid = value; }
        }

        /// <summary>
        /// Gets or sets the XML config name for the content.
        /// </summary>
        public string XmlConfigName
        {
            get { return _xmlconfigName; }
            // The setter stores the value and then, if it is not null, replaces every space with
            // an underscore. For example, "Product Sheet" is stored and read back as
            // "Product_Sheet", while null stays null and an empty string stays empty.
            set { _xmlconfigName = value;
                if (_xmlconfigName != null) { _xmlconfigName = _xmlconfigName.Replace(" ", "_"); }
            }
        }

        /// <summary>
        /// Gets or sets the asset ID for the content.
        /// </summary>
        public string AssetId
        {
            get { return _assetId; }
            set { _assetId = value; }
        }

        /// <summary>
        /// Gets or sets the asset version for the content.
        /// </summary>
        public string AssetVersion
        {
            get { return _assetVersion; }
            set { _assetVersion = value; }
        }

        /// <summary>
        /// Gets or sets the tags associated with the content.
        /// </summary>
        public string Tags
        {
            // Tags is a single string that starts empty; its contents are not split or parsed
            // here.
            get { return _tags; }
            set { _tags = value; }
        }

        /// <summary>
        /// Gets or sets the content sub type.
        /// </summary>
        public int ContentSubType
        {
            // Starts at 0 and, like Type, accepts any int.
            get { return _contentSubType; }
            set { _contentSubType = value; }
        }

		#endregion
	}
}
