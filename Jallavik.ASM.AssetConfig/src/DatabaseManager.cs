/*
 * Collects the stored procedure names used across the asset server and offers existence checks for
 * servers and assets, plus two static parameter helpers. Each Does... method validates its string
 * arguments with ValidateParam, creates the default Enterprise Library database, runs one stored
 * procedure with input values and an Int32 output flag, and turns the flag into a bool. The checks
 * keep no state between calls, so the shared Instance is only an access point. MakeParamForDb
 * splits a string array into comma-joined chunks of at most 80 values, for procedures that take a
 * list as one argument.
 */
namespace Jallavik.ASM.AssetConfig
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Xml.Serialization;
    using Jallavik.Storage;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// Database Manager for ASM
    /// </summary>
    public sealed class DatabaseManager
    {
        #region DB SP Constants

        /// <summary>SP to create a new server</summary>
        internal const string SPCreateServer = "astserv_insert";

        /// <summary>SP to create a new asset</summary>
        internal const string SPCreateAsset = "astdata_insert";

        /// <summary>SP to delete an asset</summary>
        internal const string SPDeleteAsset = "astdata_delete";

        /// <summary>SP to delete an asset revision </summary>
        internal const string SPDeleteAssetRevision = "astrev_delete";

        /// <summary>SP to update an asset</summary>
        internal const string SPUpdateAsset = "astdata_update";

        /// <summary>SP to delete an asset for a specific server ID</summary>
        internal const string SPDeleteAssetForServerID = "astdata_delete_serverid";

        /// <summary>SP to update an asset status</summary>
        internal const string SPUpdateAssetStatus = "astdata_update_status";

        /// <summary>SP to update an asset label</summary>
        internal const string SPUpdateAssetLabel = "astdata_update_label";

        /// <summary>SP to update an asset publish name</summary>
        internal const string SPUpdateAssetPublishName = "astdata_update_publishname";

        /// <summary>SP to delete all the revisions for an asset</summary>
        internal const string SPDeleteAssetRevisionForAssetID = "astrev_delete_assetid";

        /// <summary>SP to update an asset's status</summary>
        internal const string SPUpdateAssetAndAssetRevisionStatus = "astdatarev_update_status";

        /// <summary>SP to update an asset from an asset revision status</summary>
        internal const string SPUpdateAssetStatusFromAssetRevision = "astdata_update_status_fromrev";

        /// <summary>SP to update an asset revision's label</summary>
        internal const string SPUpdateAssetRevisionLabel = "astrev_update_label";

        /// <summary>SP to check if a asset revision is already present</summary>
        internal const string SPDoesAssetRevisionExists = "does_assetrevision_exists";

        /// <summary>SP to check if a asset is already present</summary>
        internal const string SPDoesAssetExists = "does_asset_exists";

        /// <summary>SP to check if a asset is already present with name and status</summary>
        internal const string SPDoesAssetExistsWithNameState = "does_asset_exists_nast";

        /// <summary>SP to check if a asset is already present with name</summary>
        internal const string SPDoesAssetExistsWithName = "does_asset_exists_name";

        /// <summary>SP to check if a client exists </summary>
        internal const string SPDoesServerExists = "does_server_exists";

        /// <summary>SP to get a list of asset revisions for a date</summary>
        internal const string SPGetAssetRevisionListForDate = "get_assetrev_date_reclist";

        /// <summary>SP to get a list of asset revisions for a handle</summary>
        internal const string SPGetAssetRevisionListForHandle = "get_assetrev_handle_reclist";

        /// <summary>SP to get a list of asset revisions for a label</summary>
        internal const string SPGetAssetRevisionListForLabel = "get_assetrev_label_reclist";

        /// <summary>SP to get a list of asset revisions for a label</summary>
        internal const string SPGetAssetRevisionListForLabelNotNull = "get_assetrev_lbley_reclist";

        /// <summary>SP to get a list of asset revisions </summary>
        internal const string SPGetAssetRevisionList = "get_assetrev_reclist";

        /// <summary>SP to get a list of asset revisions for a status</summary>
        internal const string SPGetAssetRevisionListForStatus = "get_assetrev_status_reclist";

        /// <summary>SP to get a list of asset revisions for a size</summary>
        internal const string SPGetAssetRevisionListForSize = "get_assetrev_length_reclist";

        /// <summary>SP to get an asset revision for a label</summary>
        internal const string SPGetAssetRevisionForLabel = "get_assetrev_label_rec";

        /// <summary>SP to get an asset revision</summary>
        public const string SPGetAssetRevision = "get_assetrev_rec";

        /// <summary>SP to get an asset</summary>
        public const string SPGetAsset = "get_asset_rec";

        /// <summary>SP to get a list of assets</summary>
        public const string SPGetAssetList = "get_asset_reclist";

        /// <summary>SP to get a list of assets for a label</summary>
        public const string SPGetAssetLabelList = "get_asset_label_reclist";

        /// <summary>SP to get a list of assets for a status</summary>
        public const string SPGetAssetStatusList = "get_asset_status_reclist";

        /// <summary>SP to get a list of assets for a version</summary>
        public const string SPGetAssetVersionList = "get_asset_version_reclist";

        /// <summary>SP to get a list of assets for a specific location</summary>
        public const string SPGetAssetForStorage = "get_asset_storage_rec";

        /// <summary>SP to get an asset revision for a status</summary>
        public const string SPGetAssetRevisionForStatus = "get_assetrev_status_rec";

        /// <summary>SP to get a server</summary>
        public const string SPGetServer = "get_server_rec";

        /// <summary>SP to get a list of servers</summary>
        public const string SPGetServerList = "get_server_reclist";

        /// <summary>SP to get a list of site servers</summary>
        public const string SPGetServerSiteList = "get_server_sitereclist";

        /// <summary>SP to get a list of asset servers</summary>
        public const string SPGetAssetServerList = "get_assetserver_reclist";

        /// <summary>SP to check permissions on folder and content</summary>
        public const string SPCheckPermissionsForContent = "CheckPermissionsForContent";

        /// <summary>SP to update the process start time on content</summary>
        public const string SPUpdateAssetPublishPDFProgress = "update_pubpdfprog";

        /// <summary>SP to get a list of asset for imaging service and asset type of pdf</summary>
        public const string SPGetAssetListPdfUpload = "get_asset_reclistpdfupload";

        /// <summary>SP to get a list of asset for ID</summary>
        public const string SPGetAssetForID = "get_asset_recforid";

        /// <summary>SP to retrieve a list of XML Index service IDs</summary>
        public const string SPGetXmlIndexIDs = "get_xmlindex_docs";

        /// <summary>SP to retrieve a list of content to be shown on the site</summary>
        public const string SPGetGoLiveDocs = "get_golive_docs";

        /// <summary>SP to retrieve a list of content to be hidden from the site</summary>
        public const string SPGetExpiredContent = "get_expired_content";

        /// <summary>SP to add a metadata type to the metadata_tbl</summary>
        public const string SPAddMetadataType = "cms_addmetadatatype";

        /// <summary>SP to get a list of tasks to be performed</summary>
        public const string SPGetWorkToBeDone = "get_worktobedone";

        /// <summary>SP to update a content's document settings</summary>
        public const string SPUpdateWorkToBeDone = "update_worktobedone";

        /// <summary>SP to update a content's document settings</summary>
        public const string SPResetActionStatus = "resetaction_status";

        /// <summary>SP to add a task to be performed</summary>
        public const string SPInsertWorkToBeDone = "add_worktobedone";

        /// <summary>SP to Retrieve a list of metadata for content from the worktable</summary>
        public const string SPGetMetaDataForContent = "get_metadataforcontent";

        /// <summary>SP to Update a content's publish path for the publish homepage</summary>
        public const string SPUpdateAssetPublishPath = "update_assetpubpath";

        /// <summary>SP to retrieve the folder path for a contentID</summary>
        public const string SPGetFolderPathForContent = "get_folderpathforcontent";

        /// <summary>Update SP to perform actions stored in the worktable.</summary>
        public const string SPWorkUpdate = "work_update";

        /// <summary>SP to perform actions on worktable content.</summary>
        public const string SPActivateMetaData = "cms_asgnmetadata";

        /// <summary>SP to update the search taxonomy string.</summary>
        public const string SPUpdateSearchTaxonomy = "update_taxonomy_search";

        /// <summary>SP to update an asset summary.</summary>
        public const string SPUpdateAutoSummary = "update_autosummaryforcontent";

        /// <summary>SP to retrieve a list of content</summary>
        public const string SPGetContentWithMetaData = "get_contentwithmetaid";

        /// <summary>SP to retrieve metadata inherited by a content.</summary>
        public const string SPMetaDataInherited = "get_metainherited";

        /// <summary>SP to retrieve a list of metadata for content</summary>
        public const string SPMetaFolderDataInherited = "get_metadatafolderinherited";

        /// <summary>SP to retrieve a list of metadata for a contentid</summary>
        public const string SPMetaDataContent = "get_metadataforconfol";

        /// <summary>SP to retrieve a list of metadata names</summary>
        public const string SPGetMetaDataNames = "get_metadatanames";

        /// <summary>SP to update the worktable with work</summary>
        public const string SPUpdatePerformOnStop = "update_worktableonstop";

        /// <summary>SP to retrieve list of folders: search indexing.</summary>
        public const string SPGetFoldersForSearch = "get_folders_forsearch";

        /// <summary>SP to retrieve list of content: break in searching.</summary>
        public const string SPGetContentBreakIn = "get_content_breakin";

        /// <summary>SP to get custom contentid to build xml on</summary>
        public const string SPGetCustomContentId = "get_customcontentid";

        /// <summary>SP to update custom contentid.</summary>
        public const string SPUpdateCustomContentId = "update_customcontentid";

        /// <summary>SP to get the inherited custom search config.</summary>
        public const string SPGetCustomSearchDirs = "get_inheritedsearchconfig";

        /// <summary>SP to get the smart form config.</summary>
        public const string SPGetSmartForm = "get_smartformconfig";

        /// <summary>SP to update a content's handle</summary>
        public const string SPUpdateHandle = "update_assethandle";

        /// <summary>SP to authenticate ASP.NET user name</summary>
        public const string SPAuthenticateInfo = "get_authenticateinfo";

        #region Notify types of stored procedures

        /// <summary>SP to notify watch content's type of stored procedure</summary>
        public const string SPNotifyWatch = "cms_dboard_watch_posts";

        /// <summary>SP to retrive a notification message from the config</summary>
        public const string SPNotifyMessage = "cms_dboard_getmessage";

        /// <summary>SP to retrive a notification default message </summary>
        public const string SPNotifyDefaultMessage = "cms_msg_getdefault";

        #endregion Notify types of stored procedures

        #region Sync Service

        /// <summary>Get list of assets for content search sync</summary>
        public const string SPSyncContentSearch = "sync_content_selectforsearch";

        /// <summary>Get list of assets for folder search sync</summary>
        public const string SPSyncFolderSearch = "sync_folder_selectforsearch";

        /// <summary>Get list of assets for user search sync</summary>
        public const string SPSyncUserSearch = "sync_users_selectforsearch";

        /// <summary>Get list of assets for user group search sync</summary>
        public const string SPSyncUserGroupSearch = "sync_usergroups_selectforsearch";

        /// <summary>Get list of assets for taxonomy search sync</summary>
        public const string SPSyncTaxonomySearch = "sync_taxonomy_tbl_selectforsearch";

        /// <summary>Get a schedule</summary>
        public const string SPGetSchedule = "cms_getschedule";

        /// <summary>Get a deployment schedule</summary>
        public const string SPGetDeploymentSchedule = "cms_getdeploymentschedule";

        /// <summary>Get all schedules</summary>
        public const string SPGetAllSchedule = "cms_getallschedule";

        /// <summary>Delete a schedule</summary>
        public const string SPDeleteSchedule = "cms_deleteschedule";

        /// <summary>Get the server ID info</summary>
        public const string SPGetServerIDInfo = "get_serveridinfo";

        /// <summary>Update the server mode info</summary>
        public const string SPUpdateServerIDInfo = "set_serveridinfo";

        /// <summary>Update the run time from the sync profile</summary>
        public const string SPUpdateSyncLastRuntime = "cms_updateschedulerun";

        /// <summary>Update the next run time from the sync profile</summary>
        public const string SPUpdateSyncNextRuntime = "cms_updatesyncnextruntime";

        /// <summary>Return a list of deployment profiles based on product type</summary>
        public const string SPGetPublishWebProds = "get_publishweb_prods";

        /// <summary>Create a sync profile from a relationship</summary>
        public const string SPMakeProfileFromRel = "makeprofile_fromrel";

        /// <summary>Reset the sync running status of all profiles</summary>
        public const string SPResetAllSyncRunningStatus = "reset_schedulerun";

        /// <summary>Create a new sync relationship</summary>
        public const string SPCreateNewRelationship = "cms_addschedule";

        /// <summary>Return a listing of all assets that were deleted</summary>
        public const string SPSyncDeleteTombStoneAssets = "sync_assets_selectfordelete";

        /// <summary>Return all sync relationships</summary>
        public const string SPGetAllSyncRelations = "cms_getallsyncrelations";

        /// <summary>Get all sync profiles for a relationship</summary>
        public const string SPGetAllProfilesForRelation = "cms_getallprofileforsyncrelation";

        /// <summary>Tells you if another Sync is running</summary>
        public const string SPIsAnySyncRunning = "cms_getscheduledesc";

        #endregion Sync Service

        /// <summary>SP to get the search settings</summary>
        public const string SPGetSearchSettings = "get_search_settings";

        /// <summary>SP to set the search settings</summary>
        public const string SPSetSearchSettings = "set_search_settings";

        /// <summary>SP to get list of pub condition Tab00/Tab01/Tab02</summary>
        public const string SPGetRecentMetadata = "get_recentmetadata";

        /// <summary>SP to get publish work docs</summary>
        public const string SPGetPublishWorkDocs = "get_publishwork_docs";

        /// <summary>SP to get content for asset id</summary>
        public const string SPGetContentForAssetID = "get_publishassetwork_docs";

        #endregion DB SP Constants

        /// <summary>Instance of Database Manager</summary>
        private static DatabaseManager instance = new DatabaseManager();

        /// <summary>
        /// Prevents a default instance of the <see cref="DatabaseManager"/> class from being created.
        /// </summary>
        private DatabaseManager()
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets Instance of DatabaseManager Object
        /// </summary>
        public static DatabaseManager Instance
        {
            // Returns the object created eagerly by the static initializer, so the first read
            // never sees null.
            get
            {
                return instance;
            }

            // The setter can swap the shared object. Assigning null makes later reads return null,
            // because nothing recreates it.
            set
            {
                instance = value;
            }
        }

        #endregion Properties

        #region Methods

        #region Public Methods

        /// <summary>
        ///  Finds if a client exists using the specified client id (entlib).
        /// </summary>
        /// <param name="clientID">ClientID</param>
        /// <returns>Returns true or false depending on if client exists</returns>
        public bool DoesServerExists(string clientID)
        {
            // Throws ArgumentNullException named "Server Identification" for a null or empty ID
            // before any connection is made, so bad input never reaches the database.
            ValidateParam("Server Identification", clientID);
            int doesServerExists = 0;
            // CreateDefault reads the default database from the Enterprise Library data
            // configuration. A new Database object is built on every call rather than kept in a
            // field, so configuration changes apply to the next check.
            Database database = new DatabaseProviderFactory().CreateDefault();

            // The parameter names inServerId and serverExists are bound by name, so they must
            // match the procedure's declared parameters exactly.
            DbCommand databaseCommand = database.GetStoredProcCommand(SPDoesServerExists);
            database.AddInParameter(databaseCommand, "inServerId", DbType.String, clientID);
            // The output is declared as a 4-byte Int32 for the procedure to fill. ExecuteNonQuery
            // is enough because only this output is read, not a result set.
            database.AddOutParameter(databaseCommand, "serverExists", DbType.Int32, 4);
            database.ExecuteNonQuery(databaseCommand);

            // The output arrives boxed as object and is unboxed straight to int. An output left as
            // DBNull therefore throws InvalidCastException here instead of counting as false.
            doesServerExists = (int)database.GetParameterValue(databaseCommand, "serverExists");

            // Any nonzero value counts as found: an output of 1 or 3 gives true, and only 0 gives
            // false.
            if ((doesServerExists != 0))
                return true;
                else
                    return false;
        }

        /// <summary>
        ///  Finds if an asset exists using the specified asset id (entlib).
        /// </summary>
        /// <param name="assetId">The Asset ID</param>
        /// <returns>Returns true or false depending on if the asset exists</returns>
        public bool DoesAssetExists(string assetId)
        {
            // Same sequence as DoesServerExists: validate, build the command, execute, read the
            // flag. The ID is sent as inAssetId and the flag is read from assetExists.
            ValidateParam("Asset Identification", assetId);
            int doesAssetExsists = 0;
            Database database = new DatabaseProviderFactory().CreateDefault();

            DbCommand databaseCommand = database.GetStoredProcCommand(SPDoesAssetExists);
            // The asset ID is sent as a string whatever form it has. The procedure does any
            // conversion or matching.
            database.AddInParameter(databaseCommand, "inAssetId", DbType.String, assetId);
            database.AddOutParameter(databaseCommand, "assetExists", DbType.Int32, 4);
            database.ExecuteNonQuery(databaseCommand);

            // A DBNull output throws InvalidCastException here, as in the server check.
            doesAssetExsists = (int)database.GetParameterValue(databaseCommand, "assetExists");

            // Nonzero means the asset exists. For example, 2 returns true and 0 returns false.
            if ((doesAssetExsists != 0))
                return true;
            else
                return false;
        }

        /// <summary>
        ///  Finds if an asset exists using the specified asset name (entlib).
        /// </summary>
        /// <param name="name">The Asset name</param>
        /// <returns>Returns bool or false depending on if the asset exists</returns>
        public bool DoesAssetExistsWithName(string name)
        {
            // Matches on the name alone through inName. A null or empty name is rejected before
            // the database is opened, with "Asset Name" as the exception's parameter name.
            ValidateParam("Asset Name", name);
            int doesAssetExsists = 0;
            Database database = new DatabaseProviderFactory().CreateDefault();

            DbCommand databaseCommand = database.GetStoredProcCommand(SPDoesAssetExistsWithName);
            // The name goes to the procedure unchanged. Case and whitespace rules for the match
            // are left to the procedure.
            database.AddInParameter(databaseCommand, "inName", DbType.String, name);
            database.AddOutParameter(databaseCommand, "assetExists", DbType.Int32, 4);
            database.ExecuteNonQuery(databaseCommand);

            // The flag is read from the same assetExists output name as in DoesAssetExists.
            doesAssetExsists = (int)database.GetParameterValue(databaseCommand, "assetExists");

            // Only an output of exactly 0 reports the name as absent.
            if ((doesAssetExsists != 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///  Finds if an asset exists using the specified asset type and name (entlib).
        /// </summary>
        /// <param name="name">The Asset name</param>
        /// <param name="state">The Asset state</param>
        /// <returns>Returns boolean or false depending on if the asset exists</returns>
        public bool DoesAssetExistsWithNameAndState(string name, string state)
        {
            // Both arguments are validated before the database is touched. A null or empty state
            // throws even when the name is valid, with "Asset State" as the parameter name.
            ValidateParam("Asset Name", name);
            ValidateParam("Asset State", state);

            int doesAssetExsists = 0;
            Database database = new DatabaseProviderFactory().CreateDefault();

            // This procedure takes two inputs, name and state, and the call binds both before
            // executing.
            DbCommand databaseCommand = database.GetStoredProcCommand(SPDoesAssetExistsWithNameState);
            database.AddInParameter(databaseCommand, "inName", DbType.String, name);
            // The state is passed as the string inStatus. The output flag is then read exactly as
            // in the other checks.
            database.AddInParameter(databaseCommand, "inStatus", DbType.String, state);
            database.AddOutParameter(databaseCommand, "assetExists", DbType.Int32, 4);
            database.ExecuteNonQuery(databaseCommand);

            doesAssetExsists = (int)database.GetParameterValue(databaseCommand, "assetExists");

            // True only when the procedure reports a nonzero count for the name and state
            // together.
            if ((doesAssetExsists != 0))
                return true;
            else
                return false;
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Validates various parameters used.
        /// </summary>
        /// <param name="paramName">paramName</param>
        /// <param name="param">param</param>
        public static void ValidateParam(string paramName, object param)
        {
            // A null of any type throws ArgumentNullException, with paramName as its ParamName
            // property.
            if (param == null)
            {
                throw new ArgumentNullException(paramName);
            }

            // Only strings get the extra length check. A whitespace string such as " " has length
            // 1 and passes, and non-string objects pass whenever they are not null.
            if ((param is string) && (((string)param).Length == 0))
            {
                // An empty string raises the same ArgumentNullException type as null, so callers
                // catch one exception type for both.
                throw new ArgumentNullException(paramName);
            }
        }

        /// <summary>
        /// This converts the array from index to the DB's 80 param max per SP limit
        /// </summary>
        /// <param name="values">String array to be converted</param>
        /// <param name="curIndex"> current index of the array being converted </param>
        /// <returns>Returns a comma delimited list of values</returns>
        public static string MakeParamForDb(string[] values, int curIndex)
        {
            // Builds the chunk that starts at curIndex and holds at most 80 values, joined by
            // commas with no spaces. For a 200-element array, curIndex 0 gives values 0 to 79,
            // curIndex 80 gives 80 to 159, and curIndex 160 gives 160 to 199. Stepping curIndex by
            // 80 therefore covers the array without overlap.
            string temp = "";
            // last is one past the final index of the chunk, so starting it at curIndex + 80 makes
            // a full chunk exactly 80 values.
            int last = curIndex + 80;

            // A null array throws NullReferenceException here. Clamping last to the array length
            // keeps the final partial chunk in range; for example, curIndex 160 on 200 values
            // gives last 200 instead of 240. An array of 50 values comes back whole from curIndex
            // 0.
            if ((values.Length <= 80) ||
                (last > values.Length))
                last = values.Length;

            // The loop stops one short of last so the final value can be appended without a
            // trailing comma. With curIndex 0 and last 80, it writes values 0 to 78, each followed
            // by a comma.
            for (int j = curIndex; j < last - 1; j++)
            {
                temp += values[j];
                temp += ",";
            }

            // An empty array gives last 0, so this index is -1 and throws
            // IndexOutOfRangeException.
            temp += values[last - 1];

            return temp;
        }

        #endregion Internal Methods

        #endregion Methods
    }
}
