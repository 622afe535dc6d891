/*
 * Represents one stored revision of an asset and loads, relabels and deletes it through stored
 * procedures on the default Enterprise Library database. A revision is either built from a data
 * reader already positioned on a row, or created empty and then filled by a lookup method. Each
 * lookup runs a procedure, uses only its first row and passes that row to CopyDataFromReader. An
 * empty result throws and leaves the object as it was. All loading goes through one column-ordered
 * mapping, so every procedure used must return the same eight columns in the same order. Remove
 * and UpdateLabel act on the handle and ID already held, so the object must be loaded first.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// XmlRoot lets a revision be serialized as a top-level document element in the same namespace
    /// that AssetMetaData uses.
    /// </summary>
    [XmlTypeAttribute(Namespace = "urn:jallavik.assetconfig")]
    [XmlRoot(Namespace = "urn:jallavik.assetconfig", IsNullable = false)]
    public class AssetRevision
    {
        #region - Instance Variables -

        private string _handle;
        private AssetRevisionStatus _status;
        private string _version;
        private DateTime _dateModified;
        private int _size;
        private string _label;
        private string _id;
        private string _fileName;

        #endregion 

        #region - Constructors -

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AssetRevision()
        {
            _handle = "";
            // Only Label starts as null, matching how CopyDataFromReader maps a database NULL
            // label. The other strings start empty, and the modified date starts at the current
            // UTC time.
            _status = AssetRevisionStatus.none;
            _version = "";
            _dateModified = DateTime.UtcNow;
            _size = 0;
            _label = null;
            _id = "";
            _fileName = "";
        }

        /// <summary>
        /// Returns an instance of the AssetRevision object
        /// </summary>
        /// <param name="reader">Data reader that is pointing to the AssetRevision record</param>
        public AssetRevision(IDataReader reader)
            : this()
        {
            // The reader must already be on a row, meaning Read was called and returned true. This
            // constructor does not advance it.
            this.CopyDataFromReader(reader);
        }

        #endregion - Constructors -

        #region - Public Methods -

        /// <summary>
        /// Retrieves the content from the database and populates this object.
        /// </summary>
        /// <param name="handle">Handle of the record to fetch.</param>
        public void AssetRevisionForHandle(string handle)
        {
            // Retrieve Current Content
            Database database = new DatabaseProviderFactory().CreateDefault();
            // Each call builds a fresh Database from the configured default connection, so no
            // connection is held by this object between calls.
            DbCommand dbCommand = database.GetStoredProcCommand("get_assetrev_rec");
            database.AddInParameter(dbCommand, "inHandle", DbType.String, handle);

            // Only the first row is used. The using block disposes the reader whether the row is
            // copied or the exception below is thrown.
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    this.CopyDataFromReader(dataReader);
                }
                else
                {
                    // Requested content doesn't exist.
                    throw new Exception("Requested Asset Revision doesn't exist in the database");
                }
            }
        }

        /// <summary>
        /// To retrieve the Asset Revision
        /// </summary>
        /// <param name="assetId"></param>
        /// <param name="status"></param>
        public void AssetRevisionForIDStatus(string assetId, AssetRevisionStatus status)
        {
            // Retrieve Current Content
            Database database = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = database.GetStoredProcCommand("get_assetrev_status_rec");
            database.AddInParameter(dbCommand, "inAssetId", DbType.String, assetId);
            // The enum is passed by name, so AssetRevisionStatus.none reaches the procedure as the
            // string "none".
            database.AddInParameter(dbCommand, "inStatus", DbType.String, status.ToString());

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    this.CopyDataFromReader(dataReader);
                }
                else
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    // Throwing here leaves every field of this object exactly as it was before the
                    // call.
                    throw new Exception("Requested Asset Revision doesn't exist in the database");
                }
            }
        }

        /// <summary>
        /// To retrieve the Asset Revision based on Label
        /// </summary>
        /// <param name="assetId"></param>
        /// <param name="label"></param>
        public void AssetRevisionForIDLabel(string assetId, string label)
        {
            // Retrieve Current Content
            Database database = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = database.GetStoredProcCommand("get_assetrev_label_rec");
            database.AddInParameter(dbCommand, "inAssetId", DbType.String, assetId);
            database.AddInParameter(dbCommand, "inLabel", DbType.String, label);

            // As in the other lookups, a missing row throws and this object keeps its previous
            // values.
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    this.CopyDataFromReader(dataReader);
                }
                else
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }

                    // Requested content doesn't exist.
                    throw new Exception("Requested Asset Revision doesn't exist in the database");
                }
            }
        }

        #endregion

        #region - Public Properties -

        /// <summary>
        /// Handle of AssetRevision
        /// </summary>
        public string Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }

        /// <summary>
        /// Status of the AssetRevision
        /// </summary>
        public AssetRevisionStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Version of the AssetRevision
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Size of the AssetRevision
        /// </summary>
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Date the AssetRevision was modified
        /// </summary>
        public DateTime DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }

        /// <summary>
        /// AssetRevision Label
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// ID to uniquly identify the AssetRevision
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Name of the File the Asset Revision 
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        #endregion - Public Properties -

        #region - Public Methods -

        /// <summary>
        /// This method deletes the current record from the database.
        /// </summary>
        public void Remove()
        {
            Database database = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = database.GetStoredProcCommand("astrev_delete");
            // Both keys come from this object's current state. A revision still holding the
            // constructor defaults sends empty strings for them.
            database.AddInParameter(dbCommand, "inHandle", DbType.String, _handle);
            database.AddInParameter(dbCommand, "inAssetId", DbType.String, _id);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// This method update the label of the current revision.
        /// </summary>
        /// <param name="label">Label of the revision</param>
        public void UpdateLabel(string label)
        {
            // Update the label of the Current Revision.
            Database database = new DatabaseProviderFactory().CreateDefault();
            DbCommand dbCommand = database.GetStoredProcCommand("astrev_update_label");
            database.AddInParameter(dbCommand, "inHandle", DbType.String, _handle);
            database.AddInParameter(dbCommand, "inLabel", DbType.String, label);
            // The modification time is stamped in UTC, like the constructor default. Only the
            // database row changes: this object's Label and DateModified keep their old values
            // until it is reloaded.
            database.AddInParameter(dbCommand, "inDateModified", DbType.DateTime, DateTime.UtcNow);
            database.AddInParameter(dbCommand, "inAssetId", DbType.String, _id);
            database.ExecuteNonQuery(dbCommand);
        }

        #endregion


        #region - Display -

        /// <summary>
        /// Builds a single-line summary of all eight fields. A null label shows as nothing after
        /// "Label = ", because string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            string info = "Handle = " + _handle + ", AssetRevisionStatus = " + _status + ", Version = " + _version;
            info += ", DateModified = " + _dateModified + ", Size = " + _size + ",Label = " + _label + ", ID=" + _id + ", FileName=" + _fileName;
            return info;
        }

        #endregion

        #region - Private Methods -

        /// <summary>
        /// Copies data from a data reader into the current content block
        /// </summary>
        /// <param name="dataReader">Data reader to pull data from</param>
        private void CopyDataFromReader(IDataReader dataReader)
        {
            try
            {
                // Columns are read by position: 0 handle, 1 size as a 32-bit integer, 2 version, 3
                // status text, 4 modified date, 5 label, 6 ID, 7 file name.
                _handle = dataReader.GetString(0);
                _size = dataReader.GetInt32(1);
                _version = dataReader.GetString(2);
                // The status column holds text that DataUtil.StringToEnum turns into an
                // AssetRevisionStatus value. This is the same name-based form sent as inStatus.
                _status = (AssetRevisionStatus)DataUtil.StringToEnum(typeof(AssetRevisionStatus), dataReader.GetString(3));
                _dateModified = dataReader.GetDateTime(4);
                // Only the label and file name columns are checked for NULL. The other columns are
                // read directly, so the procedures must always supply values there.
                if (!dataReader.IsDBNull(5))
                {
                    _label = dataReader.GetString(5);
                }
                else
                {
                    _label = null;
                }
                _id = dataReader.GetString(6);
                // A NULL file name leaves _fileName untouched. It stays an empty string on a new
                // object, or keeps the previous value when an existing object is reloaded.
                if(!dataReader.IsDBNull(7))
                {
                    _fileName = dataReader.GetString(7);
                }
            }
            catch (Exception inner)
            {
                throw (inner);
            }
        }

        #endregion
    }
}
