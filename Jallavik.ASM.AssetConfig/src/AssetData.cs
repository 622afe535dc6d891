/*
 * Loads, creates and updates asset records through Enterprise Library stored procedure calls,
 * keeping the values in private fields that every write method reads back as parameters. Loading
 * fills the fields from one row in a fixed column order. The ID-and-state and ID-and-version
 * loaders then overlay fields from an AssetRevision. Create and Update overwrite several fields in
 * memory, while the status, label and publish-name updates change only the database row. PDF
 * publishing paths are sent only when PublishAsPDF is set or the relevant status is publishingPdf.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
using System.IO;

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// The namespace applies when instances are serialized with XmlSerializer.
    /// </summary>
    [XmlType(Namespace = "urn:jallavik.assetconfig")]
    public class AssetData
    {
        private string _name;
        private string _handle;
        private string _mimetype;
        private string _storage;
        /// <summary>
        /// Sent to every write procedure as inServerId alongside the ID.
        /// </summary>
        private string _clientID;
        private string _version;
        /// <summary>
        /// Sent as the Int32 parameter inLength, while the revision that Create and Update build
        /// always records size 0.
        /// </summary>
        private int _size;
        private DateTime _dateModified;
        private AssetStatus _status;
        private string _id;
        /// <summary>
        /// Starts as null rather than empty, and stays null when the row's label column is DB null.
        /// </summary>
        private string _label;
        private string _language;
        private string _assetType;
        private string _publishName;
        /// <summary>
        /// Exposed through Error and never sent to the database by any method here.
        /// </summary>
        private string _errorInCreation;
        /// <summary>
        /// Decides whether Create sends the configured PDF paths; Update and the status methods
        /// decide from the status instead.
        /// </summary>
        private bool _publishAsPdf;
        /// <summary>
        /// Holds a comma-separated folder list until Create rewrites it into slash-separated form.
        /// </summary>
        private string _pubFolderPath;


        public AssetData()
        {
            _name = "";
            _handle = "";
            _mimetype = "";
            _storage = "";
            _version = "";
            _size = 0;
            // The default modified date is the current UTC time, not DateTime.MinValue.
            _dateModified = DateTime.UtcNow;
            _status = AssetStatus.none;
            _id = "";
            _label = null;
            _language = "";
            _assetType = "";
            _publishName = "";
            _errorInCreation = "";
            _clientID = "";
            _publishAsPdf = false;
            _pubFolderPath = "";
        }

        /* create from database of already existing asset data */
        public AssetData(IDataReader dataReader)
            : this()
        {
            // The reader must already be positioned on a row, because CopyDataFromReader reads
            // columns without calling Read.
            CopyDataFromReader(dataReader);
        }
        /*retrieve meta data */
        public void AssetDataFromAssetID(string assetID)
        {
            // Uses the default database from the Enterprise Library configuration.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("get_asset_rec");
            db.AddInParameter(dbCommand, "inId", DbType.String, assetID);
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                // Only the first row is copied. A missing asset raises a general Exception instead
                // of leaving the fields at their defaults.
                if (dr.Read())
                {
                    CopyDataFromReader(dr);
                }
                else
                {
                    if (dr != null)
                    {
                        dr.Close();
                    }
                    throw new Exception("Asset requested doesn't exist in the system");
                }
            }
        }

        /*retrieve meta data */
        public void AssetDataFromAssetID(string assetID, string database)
        {
            // Differs from the one-argument overload only in creating the database from the given
            // configuration name.
            Database db = new DatabaseProviderFactory().Create(database);
            DbCommand dbCommand = db.GetStoredProcCommand("get_asset_rec");
            db.AddInParameter(dbCommand, "inId", DbType.String, assetID);
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                if (dr.Read())
                {
                    CopyDataFromReader(dr);
                }
                else
                {
                    if (dr != null)
                    {
                        dr.Close();
                    }
                    throw new Exception("Asset requested doesn't exist in the system");
                }
            }
        }


        /* retrieve asset meta data and revision data for a revision of a certainly state */
        /* for refreshing an asset data to reflect state of revision data.*/
        public void AssetDataForIDState(string assetID, AssetRevisionStatus state)
        {
            try
            {
                // Order matters: the asset row is loaded first, then CopyRevision overwrites name,
                // status, date, label, version and handle with the revision's values.
                AssetDataFromAssetID(assetID);
                AssetRevision rev = new AssetRevision();
                rev.AssetRevisionForIDStatus(assetID, state);
                CopyRevision(rev);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /* retrieve asset meta data and revision data for an asset(asset manager) given a handle (file) and version(label) */
        /* for refreshing an asset data to reflect state of revision data.*/
        public void AssetDataForIDVersion(string assetID, string version)
        {
            try
            {
                AssetDataFromAssetID(assetID);
                AssetRevision rev = new AssetRevision();
                // The version argument is passed as the revision handle; the asset ID is used only
                // to load the asset row.
                rev.AssetRevisionForHandle(version);
                CopyRevision(rev);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /* retrieve asset meta data given a storage location*/
        public void AssetDataForStorageClientID(string storage)
        {

            // Looks up by storage rather than by ID, and like the ID loaders it copies the first
            // row and throws when none comes back.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("get_asset_storage_rec");
            // The storage value is sent wrapped in % characters, so "docs/a.pdf" goes as
            // "%docs/a.pdf%".
            db.AddInParameter(dbCommand, "inStorage", DbType.String, "%" + storage + "%");
            using (IDataReader dr =  db.ExecuteReader(dbCommand))
            {
                if (dr.Read())
                {
                    CopyDataFromReader(dr);
                }
                else
                {
                    if (dr != null)
                    {
                        dr.Close();
                    }
                    throw new Exception("Asset requested doesn't exist in the system");
                }
            }

        }

        /* property accessors */

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }

        public string MimeType
        {
            get { return _mimetype; }
            set { _mimetype = value; }
        }

        public string Storage
        {
            get { return _storage; }
            set { _storage = value; }
        }
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        public DateTime Date
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }
        public AssetStatus AssetStatus
        {
            get { return _status; }
            set { _status = value; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public string ClientID
        {
            get { return _clientID; }
            set { _clientID = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        public string AssetType
        {
            get { return _assetType; }
            set { _assetType = value; }
        }
        public string PublishName
        {
            get { return _publishName; }
            set { _publishName = value; }
        }
        public bool PublishAsPDF
        {
            get { return _publishAsPdf; }
            set { _publishAsPdf = value; }
        }
        public string PubFolderPath
        {
            get { return _pubFolderPath; }
            set { _pubFolderPath = value; }
        }
        /* create a new record structure */
        public void Create()
        {
            // database connection
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdata_insert");
            // _id comes from the caller and is not generated here.
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            // Handle and version both pass through ConfigManager.GetFileWithCorrectExtension
            // before being sent, while the fields themselves keep their original values.
            db.AddInParameter(dbCommand, "inHandle", DbType.String, ConfigManager.GetFileWithCorrectExtension(_handle));
            db.AddInParameter(dbCommand, "inName", DbType.String, _name);
            db.AddInParameter(dbCommand, "inMimeType", DbType.String, _mimetype);
            db.AddInParameter(dbCommand, "inStorage", DbType.String, _storage);
            db.AddInParameter(dbCommand, "inLength", DbType.Int32, _size);
            db.AddInParameter(dbCommand, "inVersion", DbType.String, ConfigManager.GetFileWithCorrectExtension(_version));
            // The status enum object is handed over with DbType.String, whereas the update methods
            // send newState.ToString().
            db.AddInParameter(dbCommand, "inStatus", DbType.String, _status);
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, _dateModified);
            db.AddInParameter(dbCommand, "inLabel", DbType.String, _label);
            db.AddInParameter(dbCommand, "inAstLanguage", DbType.String, _language);
            db.AddInParameter(dbCommand, "inAssetType", DbType.String, _assetType);
            db.AddInParameter(dbCommand, "inPublishName", DbType.String, _publishName);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            db.AddInParameter(dbCommand, "inPublishAsPDF", DbType.Boolean, _publishAsPdf);
            // PDF paths are sent only when PublishAsPDF is set. The storage location is
            // StorageLocation followed directly by _storage with no separator added, so any
            // separator must already be part of one of them.
            if (_publishAsPdf)
            {
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, DocumentManagerData.Instance.PublishStorageLoc);
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, DocumentManagerData.Instance.StorageLocation + _storage);
            }
            else
            {
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, "");
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, "");
            }
            // Rewrites the comma list into slash form and stores it back in the field: "a,b"
            // becomes "a/b/" and an empty value becomes "/". A second Create call would treat
            // "a/b/" as one item and produce "a/b//".
            string[] splits = _pubFolderPath.Split(',');
            _pubFolderPath = "";
            foreach (string split in splits)
            {
                _pubFolderPath = _pubFolderPath + split + "/";
            }

            db.AddInParameter(dbCommand, "inPubFolderPath", DbType.String, _pubFolderPath);
            // create a single asset revision
            AssetRevision rev = new AssetRevision();
            
            { 
                // lets create an asset revision
                rev.DateModified = DateTime.UtcNow;
                // The revision handle takes the asset name, not its handle.
                rev.Handle = _name;
                // Only checkedIn, published and saved are mapped; any other status leaves
                // rev.Status at its initial value.
                switch (_status)
                {
                    case AssetStatus.checkedIn:
                        rev.Status = AssetRevisionStatus.checkedIn;
                        break;
                    case AssetStatus.published:
                        rev.Status = AssetRevisionStatus.published;
                        break;
                    case AssetStatus.saved:
                        rev.Status = AssetRevisionStatus.saved;
                        break;
                }
                // The revision carries the asset ID, size 0 and the extension-corrected version.
                rev.Size = 0;
                rev.ID = _id;
                rev.Version = ConfigManager.GetFileWithCorrectExtension(_version);

                // everything gets created in a signle database connection
                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();
                    // The insert runs inside an explicit transaction on its own connection. On
                    // failure the transaction is rolled back and the exception passed on, so the
                    // procedure's changes are undone.
                    DbTransaction tx = connection.BeginTransaction();
                    try
                    {
                        db.ExecuteNonQuery(dbCommand, tx);
                        tx.Commit();

                    }
                    catch (Exception ex)
                    {
                        tx.Rollback();
                        throw ex;
                    }
                }
            }
        }


        /* remove a structure by ID */

        public void Remove()
        {
            // Deletes by ID and client ID; the in-memory fields are left as they were.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdata_delete");
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            db.ExecuteNonQuery(dbCommand);
        }

        /* updates the object attributes */
        public void Update(string newHandle, AssetStatus newState, int newVersion, string newName, string newPublishName, string newPubFolderPath)
        {
            // The write is built from the new arguments plus the current ID, size, label and
            // client ID; mime type, storage, language and asset type are not sent.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdata_update");
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            // newName supplies the handle (extension-corrected in the field and in inHandle, as
            // in Create), and newHandle supplies the name and the revision handle.
            _handle = ConfigManager.GetFileWithCorrectExtension(newName);
            db.AddInParameter(dbCommand, "inHandle", DbType.String, _handle);
             _name = newHandle;
             db.AddInParameter(dbCommand, "inName", DbType.String, newHandle);
             db.AddInParameter(dbCommand, "inLength", DbType.Int32, _size);
            // The version is the integer as text, so 3 becomes "3" before the extension helper is
            // applied, in both the field and the parameter.
            _version = ConfigManager.GetFileWithCorrectExtension(newVersion.ToString());
            db.AddInParameter(dbCommand, "inVersion", DbType.String, ConfigManager.GetFileWithCorrectExtension(newVersion.ToString()));
            // Fields are assigned before the database call, so if the call fails the object holds
            // values that were not saved.
            _status = newState;
            db.AddInParameter(dbCommand, "inStatus", DbType.String, newState.ToString());
            // The field and the parameter each read UtcNow separately, so they can differ
            // slightly.
            _dateModified = DateTime.UtcNow;
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            db.AddInParameter(dbCommand, "inLabel", DbType.String, _label);
            _publishName = newPublishName;
            db.AddInParameter(dbCommand, "inPublishName", DbType.String, newPublishName);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            // PDF settings follow the new state alone: only publishingPdf sends true with the
            // configured paths, and every other state sends false with empty paths.
            if (newState == AssetStatus.publishingPdf)
            {
                db.AddInParameter(dbCommand, "inPublishAsPDF", DbType.Boolean, true);
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, DocumentManagerData.Instance.PublishStorageLoc);
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, DocumentManagerData.Instance.StorageLocation + _storage);
            }
            else
            {
                db.AddInParameter(dbCommand, "inPublishAsPDF", DbType.Boolean, false);
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, "");
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, "");
            }
            // Unlike Create, the folder path is stored and sent as given, with no comma-to-slash
            // rewrite.
            _pubFolderPath = newPubFolderPath;
            db.AddInParameter(dbCommand, "inPubFolderPath", DbType.String, newPubFolderPath);
            AssetRevision rev = new AssetRevision();
            { 
                // lets create an asset revision
                rev.DateModified = DateTime.UtcNow;
                rev.Handle = newHandle;
                // Uses the same three-status mapping as Create; other states leave rev.Status at
                // its initial value.
                switch (newState)
                {
                    case AssetStatus.checkedIn:
                        rev.Status = AssetRevisionStatus.checkedIn;
                        break;
                    case AssetStatus.published:
                        rev.Status = AssetRevisionStatus.published;
                        break;
                    case AssetStatus.saved:
                        rev.Status = AssetRevisionStatus.saved;
                        break;
                }
                rev.Size = 0;
                rev.ID = _id;
                rev.Version = ConfigManager.GetFileWithCorrectExtension(newVersion.ToString());

                // everything gets created in a signle database connection
                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();
                    // Uses the same single-transaction pattern as Create: commit on success, or
                    // roll back and pass the exception on.
                    DbTransaction tx = connection.BeginTransaction();
                    try
                    {
                        db.ExecuteNonQuery(dbCommand, tx);
                        tx.Commit();

                    }
                    catch (Exception e)
                    {
                        tx.Rollback();
                        throw e;
                    }
                }
            }
        }

        /* updates the object state */

        public void UpdateState(AssetStatus newState)
        {
            // Changes only the database row. _status in memory keeps its old value, and
            // UpdateAssetAndRevisionState later relies on that value.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdata_update_status");
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            db.AddInParameter(dbCommand, "inStatus", DbType.String, newState.ToString());
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            // In the PDF case the current name and the publish paths are sent; otherwise name and
            // paths go as empty strings.
            if (newState == AssetStatus.publishingPdf)
            {
                db.AddInParameter(dbCommand, "inPublishAsPDF", DbType.Boolean, true);
                db.AddInParameter(dbCommand, "inName", DbType.String, _name);
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, DocumentManagerData.Instance.PublishStorageLoc);
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, DocumentManagerData.Instance.StorageLocation + _storage);
            }
            else
            {
                db.AddInParameter(dbCommand, "inPublishAsPDF", DbType.Boolean, false);
                db.AddInParameter(dbCommand, "inName", DbType.String, "");
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, "");
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, "");
            }
            // The folder path is sent in whatever form the field currently holds, comma or slash
            // separated.
            db.AddInParameter(dbCommand, "inPubFolderPath", DbType.String, _pubFolderPath);
            try
            {
                db.ExecuteNonQuery(dbCommand);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /*  updates the state of the revision and asset data at the same time*/

        public void UpdateAssetAndRevisionState(AssetStatus newState)
        {
            // One procedure call carries the new status for both asset and revision, together with
            // the current name, ID and client ID.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdatarev_update_status");
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            db.AddInParameter(dbCommand, "inStatus", DbType.String, newState.ToString());
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            db.AddInParameter(dbCommand, "inName", DbType.String, _name);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            // PDF settings are sent only on a move into publishingPdf, judged against the
            // in-memory _status. An object loaded as publishingPdf sends false and empty paths.
            // Because _status is not updated here, a second call on the same object is judged
            // against the same old status.
            if (newState == AssetStatus.publishingPdf && _status != AssetStatus.publishingPdf)
            {
                db.AddInParameter(dbCommand, "inPublishAsPDF", DbType.Boolean, true);
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, DocumentManagerData.Instance.PublishStorageLoc);
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, DocumentManagerData.Instance.StorageLocation + _storage);
            }
            else
            {
                db.AddInParameter(dbCommand, "inPublishAsPDF", DbType.Boolean, false);
                db.AddInParameter(dbCommand, "inPubPath", DbType.String, "");
                db.AddInParameter(dbCommand, "inStorageLoc", DbType.String, "");
            }
            db.AddInParameter(dbCommand, "inPubFolderPath", DbType.String, _pubFolderPath);
            try
            {
                db.ExecuteNonQuery(dbCommand);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /* updates the asset state from that of most recent revision */

        public void UpdateAssetStateFromRevision()
        {
            // No status is sent, and the object's fields are not refreshed; reload with
            // AssetDataFromAssetID to see the stored result.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdata_update_status_fromrev");
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            db.AddInParameter(dbCommand, "inName", DbType.String, _name);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            db.ExecuteNonQuery(dbCommand);
        }

        /* updates an objects label, which is equiv to a versions label   */

        public void UpdateLabel(string newLabel)
        {
            // Only the database label changes; _label keeps its old value until the object is
            // reloaded.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdata_update_label");
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            db.AddInParameter(dbCommand, "inLabel", DbType.String, newLabel);
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            db.ExecuteNonQuery(dbCommand);
        }

        /* updates an objects publish name to be specified publish name   */

        public void UpdatePublishName(string newPublishName)
        {
            // Only the database publish name changes; _publishName keeps its old value until the
            // object is reloaded.
            Database db = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = db.GetStoredProcCommand("astdata_update_publishname");
            db.AddInParameter(dbCommand, "inId", DbType.String, _id);
            db.AddInParameter(dbCommand, "inPublishName", DbType.String, newPublishName);
            db.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            db.AddInParameter(dbCommand, "inServerId", DbType.String, _clientID);
            db.ExecuteNonQuery(dbCommand);
        }

        /* copies a revision data over */

        private void CopyRevision(AssetRevision rev)
        {
            // The revision handle becomes the asset name, the reverse of how Create and Update
            // fill their revision.
            _name = rev.Handle;
            // Each revision status maps to the asset status of the same name. A value outside
            // these cases leaves _status as it was loaded from the asset row.
            switch (rev.Status)
            {
                case AssetRevisionStatus.checkedIn:
                    _status = AssetStatus.checkedIn;
                    break;
                case AssetRevisionStatus.none:
                    _status = AssetStatus.none;
                    break;
                case AssetRevisionStatus.pending:
                    _status = AssetStatus.pending;
                    break;
                case AssetRevisionStatus.published:
                    _status = AssetStatus.published;
                    break;
                case AssetRevisionStatus.saved:
                    _status = AssetStatus.saved;
                    break;
                case AssetRevisionStatus.staged:
                    _status = AssetStatus.staged;
                    break;
                case AssetRevisionStatus.publishingPdf:
                    _status = AssetStatus.publishingPdf;
                    break;
                case AssetRevisionStatus.publishingHtml:
                    _status = AssetStatus.publishingHtml;
                    break;
            }
            _dateModified = rev.DateModified;
            _label = rev.Label;
            _version = rev.Version;
            // The handle falls back to the revision handle only when FileName is exactly the empty
            // string.
            if (rev.FileName != "")
            {
                _handle = rev.FileName;
            }
            else
            {
                _handle = rev.Handle;

            }
            
        }

        /* overloaded toString, for output */
        public override string ToString()
        {
            // Omits size, PublishAsPDF and PubFolderPath, prints the status straight after the
            // word AssetStatus with no separator, and prints a null label as nothing.
            string output;
            output = "Name = " + _name + ", Handle = " + _handle + ", MimeType=" + _mimetype + ", Storage= " + _storage;
            output += ", ClientID = " + _clientID + ", Version = " + _version + ", DateModified = " + _dateModified + ", AssetStatus" + _status;
            output += ", ID=" + _id + ", Label=" + _label + ",Language = " + _language
                + ",AssetType=" + _assetType + ",PublishName=" + _publishName;
            return (output);
        }

        /// <summary>
        /// XmlIgnore keeps Error out of XML serialization, so it does not travel with serialized
        /// instances.
        /// </summary>
        [XmlIgnore()]
        public string Error
        {
            get { return _errorInCreation; }
            set { _errorInCreation = value; }
        }

        private void CopyDataFromReader(IDataReader dataReader)
        {
            try
            {
                // Columns are read by position 0 to 15, so the result sets of the lookup
                // procedures must keep this order. Columns other than 9, 14 and 15 must be
                // non-null, or the typed getters throw.
                _id = dataReader.GetString(0);
                _handle = dataReader.GetString(1);
                _name = dataReader.GetString(2);
                _mimetype = dataReader.GetString(3);
                _storage = dataReader.GetString(4);
                _size = dataReader.GetInt32(5);
                _version = dataReader.GetString(6);
                // Column 7 holds the status as text and is converted to AssetStatus by
                // DataUtil.StringToEnum.
                _status = (AssetStatus)DataUtil.StringToEnum(typeof(AssetStatus), dataReader.GetString(7));
                _dateModified = dataReader.GetDateTime(8);
                if (!dataReader.IsDBNull(9))
                {
                    _label = dataReader.GetString(9);
                }
                else
                {
                    _label = null;
                }
                _language = dataReader.GetString(10);
                _assetType = dataReader.GetString(11);
                _publishName = dataReader.GetString(12);
                _clientID = dataReader.GetString(13);
                // A null column 14 is read as false.
                if (dataReader.IsDBNull(14))
                {
                    _publishAsPdf = false;
                }
                else
                {
                    _publishAsPdf = dataReader.GetBoolean(14);
                }
                // A null column 15 leaves _pubFolderPath unchanged rather than clearing it, so a
                // fresh object keeps its empty string.
                if (!dataReader.IsDBNull(15))
                {
                    _pubFolderPath = dataReader.GetString(15);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
