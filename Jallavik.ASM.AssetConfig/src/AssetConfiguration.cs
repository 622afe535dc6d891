/*
 * These are plain data holders for asset file details, revision history and configuration
 * settings, plus a list of asset revisions that fills itself from the database and a boolean
 * full-text search builder. AssetRevisionDataList uses a list type to choose one stored procedure
 * and its parameters. It runs the procedure through a data reader and adds one AssetRevision per
 * returned row using the base list's Add. BooleanSearch starts from the base search command's SQL
 * and appends a CONTAINS clause built from quoted search terms. It then appends property
 * conditions and finally a fixed ordering.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Xml.Serialization;
using System.Linq;

namespace Jallavik.ASM.AssetConfig
{
    public class AssetFileInformation
    {                
        private string _mimeType;
        private string _fileExtension;       
        private string _imageUrl;
        
        /// <summary>
        /// All three strings start as empty strings rather than null, so a reader sees "" for any
        /// property that was never set.
        /// </summary>
        public AssetFileInformation()
        {
            _mimeType = "";
            _fileExtension = "";            
            _imageUrl = "";
        }
        
        public string MimeType
        {
            get
            {
                return _mimeType;
            }
            set
            {
                _mimeType = value;
            }
        }
        
        public string FileExtension
        {
            get
            {
                return _fileExtension;
            }
            set
            {
                _fileExtension = value;
            }
        }
                        
        public string ImageUrl
        {
            get
            {
                return _imageUrl;
            }
            set
            {
                _imageUrl = value;
            }
        }
    }
	
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:jallavik.assetconfig")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:jallavik.assetconfig", IsNullable = false)]
	public class AssetHistory
	{
		/// <summary>
		/// This public field is serialized as repeated AssetRevision elements placed directly under
		/// the root, with no wrapping array element; it stays null until it is assigned or
		/// deserialized.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("AssetRevision")]
		public AssetRevision[] _assetRevisionArray;

		public AssetHistory()
		{
			_assetRevisionArray = null;
		}
	}

    public class AssetManagementConfig
    {
        private Jallavik.ASM.AssetConfig.ConfigType configType;
        private string data;
        private bool readOnly;
        
        /// <summary>
        /// The defaults are empty data, the loadBalanced config type and a writable setting.
        /// </summary>
        public AssetManagementConfig()
        {
            data = "";
            configType = Jallavik.ASM.AssetConfig.ConfigType.loadBalanced;
            readOnly = false;
        }

        public Jallavik.ASM.AssetConfig.ConfigType ConfigType
        {
            get
            {
                return this.configType;
            }
            set
            {
                this.configType = value;
            }
        }
        
        public string ConfigData
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        public bool ConfigReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;
            }
        }
        
        /// <summary>
        /// This static value returns the constant 12 and does not depend on any instance.
        /// </summary>
        public static int ConfigCount
        {
            get
            {
                return 12;
            }

        }
    }

    public class AssetRevisionDataList : Jallavik.ASM.AssetConfig.BaseDataList
    {
        /// <summary>
        /// This constructor runs no query, so the list stays empty until items are added.
        /// </summary>
        public AssetRevisionDataList()
            : base()
        {
            
        }

        /// <summary>
        /// How param is used depends on revisionType. It is cast to DateTime for
        /// assetIdDateModified and to string for assetIdLabel, assetIdSize and assetIdVersion, so
        /// an argument of another type throws InvalidCastException. For assetIdStatus it is
        /// converted with ToString, so a null param throws there. It is ignored for assetId and
        /// assetIdLabelNotNull.
        /// </summary>
        public AssetRevisionDataList(enAssetRevisionListType revisionType, string assetId, object param)
            : base()
        {
            // A Database is created from the default configured connection each time this
            // constructor runs.
            Database dbMan = (new DatabaseProviderFactory()).CreateDefault();
            DbCommand dbCmd = null;
            switch (revisionType)
            {
                case enAssetRevisionListType.assetId:
                    dbCmd = dbMan.GetStoredProcCommand("get_assetrev_reclist");
                    dbMan.AddInParameter(dbCmd, "inAssetId", DbType.String, assetId);
                    break;
                case enAssetRevisionListType.assetIdDateModified:
                    dbCmd = dbMan.GetStoredProcCommand("get_assetrev_date_reclist");
                    dbMan.AddInParameter(dbCmd, "inAssetId", DbType.String, assetId);
                    dbMan.AddInParameter(dbCmd, "inDateModified", DbType.DateTime, (DateTime)param);
                    break;
                case enAssetRevisionListType.assetIdLabel:
                    dbCmd = dbMan.GetStoredProcCommand("get_assetrev_label_reclist");
                    dbMan.AddInParameter(dbCmd, "inAssetId", DbType.String, assetId);
                    dbMan.AddInParameter(dbCmd, "inLabel", DbType.String, (string)param);
                    break;
                case enAssetRevisionListType.assetIdLabelNotNull:
                    dbCmd = dbMan.GetStoredProcCommand("get_assetrev_lbley_reclist");
                    dbMan.AddInParameter(dbCmd, "inAssetId", DbType.String, assetId);
                    break;
                case enAssetRevisionListType.assetIdSize:
                    dbCmd = dbMan.GetStoredProcCommand("get_assetrev_length_reclist");
                    dbMan.AddInParameter(dbCmd, "inAssetId", DbType.String, assetId);
                    dbMan.AddInParameter(dbCmd, "inLength", DbType.String, (string)param);
                    break;
                case enAssetRevisionListType.assetIdStatus:
                    dbCmd = dbMan.GetStoredProcCommand("get_assetrev_status_reclist");
                    dbMan.AddInParameter(dbCmd, "inAssetId", DbType.String, assetId);
                    dbMan.AddInParameter(dbCmd, "inStatus", DbType.String, param.ToString());
                    break;
                case enAssetRevisionListType.assetIdVersion:
                    dbCmd = dbMan.GetStoredProcCommand("get_assetrev_handle_reclist");
                    dbMan.AddInParameter(dbCmd, "inAssetId", DbType.String, assetId);
                    dbMan.AddInParameter(dbCmd, "inHandle", DbType.String, (string)param);
                    break;
                default:
                    break;
            }
            try
            {
                // Rows are added in the order the procedure returns them, and each AssetRevision
                // is built from the reader while it is positioned on that row.
                using (IDataReader idr = dbMan.ExecuteReader(dbCmd))
                {
                    while (idr.Read())
                    {
                        Add(new Jallavik.ASM.AssetConfig.AssetRevision(idr));
                    }
                    idr.Close();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

    public class BooleanSearch : SearchCommand
    {
        public BooleanSearch()
            : base()
        {
        }
        /// <summary>
        /// Build a search command
        /// </summary>
        /// <param name="text">Full text search terms</param>
        /// <param name="metadata">Meta Data properties</param>
        /// <returns>A SQL command string</returns>
        public override string GetCommand(string text, SearchMetaData[] metadata)
        {
            // The base SQL comes first and the clauses below are appended to it; text must not be
            // null, because its Length is read.
            string cmd = base.GetCommand(text, metadata);
            if (text.Length > 0)
            {
                const string boolSearchTemplate = " AND (CONTAINS('{0}') OR CONTAINS(DocTitle, '{0}'))";
                // Each term from SplitWords is wrapped in double quotes unless it is and, or, not
                // or near in any letter case. Those operator words pass through unquoted, so the
                // terms cats, AND, dogs become "cats" AND "dogs".
                string[] newSearch = SplitWords(text);
                for (int i = 0, n = newSearch.Length; i < n; i++)
                {
                    string term = newSearch[i];
                    if (string.Compare(term, "and", true) != 0 &&
                        string.Compare(term, "or", true) != 0 &&
                        string.Compare(term, "not", true) != 0 &&
                        string.Compare(term, "near", true) != 0)
                    {
                        newSearch[i] = string.Format("\"{0}\"", term);
                    }
                }
                // The terms are joined with spaces and every single quote is doubled to fit inside
                // the SQL string literal. For example, the single term O'Neil becomes "O''Neil",
                // which gives AND (CONTAINS('"O''Neil"') OR CONTAINS(DocTitle, '"O''Neil"')).
                cmd += string.Format(boolSearchTemplate, string.Join(" ", newSearch).Replace("'", "''"));
            }

            // Property conditions are added only when metadata has at least one entry, and
            // PropertySearch builds that fragment.
            if (metadata != null && metadata.Length > 0)
            {
                PropertySearch ps = new PropertySearch();
                cmd += ps.GetCommand(metadata);
            }

            // The ordering is appended last so that it follows every condition added above, which
            // yields " ORDER BY Write DESC, Rank DESC".
            cmd += string.Format(" ORDER BY {0} {1}, {2} {3}", "Write", "DESC", "Rank", "DESC");
            return cmd;
        }
    }
}
