/*
 * Loads stored document records from the default database into this list, writes them back, and
 * changes their status, all through stored procedures on the Enterprise Library Database object.
 * The constructors fill the list: one from a single server id, the other from an id array sent in
 * passes of 80, with the procedure chosen by list type and an optional label, status or version
 * filter. CreateAssets then inserts each record whose Error is still empty, SetState pushes one
 * new status to every record and reports the outcome per record, and IndexOf finds a record by id
 * or name. Database failures are not thrown to the caller; they are kept as text on a record or in
 * a result. Only a read that fails before any record of its pass is read throws the database's error.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Jallavik.ASM.AssetConfig;

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// Summary description for AssetDataList
    /// </summary>
    public class AssetDataList : BaseDataList
    {
        #region Constructors

        public AssetDataList()
        { }

        /// <summary>
        /// Populates asset data list 
        /// </summary>
        /// <param name="serverId">Server associated with the assets</param>
        public AssetDataList(string serverID)
        {
            // Holds the most recently read record, so that a failure during reading is written to
            // the last record added rather than thrown.
            AssetData data = null;
            // A Database object is built from the default configuration on every call, so no
            // connection state is kept between calls.
            Database dbAsset = new DatabaseProviderFactory().CreateDefault();
            DbCommand cmdAsset = null;

            // The server id is the only parameter; every row the procedure returns becomes one
            // record, in row order.
            cmdAsset = dbAsset.GetStoredProcCommand("get_assetserver_reclist");
            dbAsset.AddInParameter(cmdAsset,
                                   "inServerId",
                                   DbType.String,
                                   serverID);

            IDataReader outAssets = null;
            try
            {
                outAssets = dbAsset.ExecuteReader(cmdAsset);
                // Each row is read by the AssetData constructor while the reader is positioned on
                // it, so the record must be built before Read moves on.
                while (outAssets.Read())
                {
                    data = new AssetData(outAssets);
                    this.Add(data);
                }
            }
            catch (Exception ex)
            {
                if (data == null)
                {
                    throw;
                }
                data.Error = ex.Message;
            }
            finally
            {
                // Closing in finally releases the reader and its connection whether or not the
                // read loop failed.
                if (outAssets != null)
                {
                    outAssets.Close();
                }
            }
        }

        /// <summary>
        /// Constructor - populate the list from the set of given Ids.
        /// </summary>
        /// <param name="assetIds"></param>
        public AssetDataList(enAssetListType listType, string[] assetIDs, object param)
        {
            AssetData data = null;
            int i = 0;
            // Number of passes of 80 ids, rounded up: 170 ids give 170 / 80 = 2.125, so 3 passes
            // with offsets 0, 80 and 160. An empty array gives 0 passes, and no query is run.
            int loopCount = (int)Math.Ceiling(((double)assetIDs.Length) / 80);
            Database dbAsset = new DatabaseProviderFactory().CreateDefault();
            DbCommand cmdAsset = null;
            // The procedure is chosen once and the same command object is reused for every pass;
            // only its parameters change.
            switch (listType)
            {
                case enAssetListType.assetIds:
                    cmdAsset = dbAsset.GetStoredProcCommand("get_asset_reclist");
                    break;
                case enAssetListType.assetIdsLabel:
                    cmdAsset = dbAsset.GetStoredProcCommand("get_asset_label_reclist");
                    break;
                case enAssetListType.assetIdsStatus:
                    cmdAsset = dbAsset.GetStoredProcCommand("get_asset_status_reclist");
                    break;
                case enAssetListType.assetIdsVersions:
                    cmdAsset = dbAsset.GetStoredProcCommand("get_asset_version_reclist");
                    break;
            }
            while (loopCount > 0)
            {
                // The id parameter for this pass is built from the whole array and the current
                // offset i, which grows by 80 after each pass.
                string currentIDs = DatabaseManager.MakeParamForDb(assetIDs, i);
                // Parameters are cleared because the command object is reused; without this, each
                // pass would add a second set of parameters with the same names.
                cmdAsset.Parameters.Clear();
                dbAsset.AddInParameter(cmdAsset,
                                       "inAssetIds",
                                       DbType.String,
                                       currentIDs);
                // The meaning of param depends on the list type: a string label, an AssetStatus
                // sent by its enum name, or a string array of versions. A value of another type
                // makes the cast throw here, outside the try block. For plain ids, param is
                // ignored.
                switch (listType)
                {
                    case enAssetListType.assetIdsLabel:
                        string label = (string)param;
                        dbAsset.AddInParameter(cmdAsset, "inLabel", DbType.String, label);
                        break;
                    case enAssetListType.assetIdsStatus:
                        AssetStatus status = (AssetStatus)param;
                        dbAsset.AddInParameter(cmdAsset, "inStatus", DbType.String, status.ToString());
                        break;
                    case enAssetListType.assetIdsVersions:
                        string[] versions = (string[])param;
                        // The versions array is sliced with the same offset as the ids, so
                        // versions[k] travels in the same pass as assetIDs[k] and the two arrays
                        // line up by position.
                        string currentIDVs = DatabaseManager.MakeParamForDb(versions, i);
                        dbAsset.AddInParameter(cmdAsset,
                                               "inVersions",
                                               DbType.String,
                                               currentIDVs);
                        break;
                }

                IDataReader drAsset = null;
                data = null;
                try
                {
                    // Rows from every pass are appended to the same list; a failure in one pass is
                    // recorded on that pass's last record, and the next pass still runs.
                    drAsset = dbAsset.ExecuteReader(cmdAsset);
                    while (drAsset.Read())
                    {
                        data = new AssetData(drAsset);
                        Add(data);
                    }
                }
                catch (Exception ex)
                {
                    if (data == null)
                    {
                        throw;
                    }
                    data.Error = ex.Message;
                }
                finally
                {
                    if (drAsset != null)
                    {
                        drAsset.Close();
                    }
                }
                loopCount--;
                i = i + 80;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Inserts each record with astdata_insert and returns this same list, so the caller checks
        /// each record's Error to see which inserts failed.
        /// </summary>
        public AssetDataList CreateAssets()
        {
            Database dbAsset = new DatabaseProviderFactory().CreateDefault();
            AssetData currentAsset = null;
            var enumAs = this.GetEnumerator();
            while (enumAs.MoveNext())
            {
                currentAsset = (AssetData)enumAs.Current;
                // Only records with an empty Error are inserted. A record that already carries an
                // error message is skipped, and a null Error also fails this test.
                if (currentAsset.Error == "")
                {
                    DbCommand cmdAsset = dbAsset.GetStoredProcCommand("astdata_insert");
                    dbAsset.AddInParameter(cmdAsset,
                                           "inId",
                                           DbType.String,
                                           currentAsset.ID);
                    dbAsset.AddInParameter(cmdAsset,
                                       "inHandle",
                                       DbType.String,
                                       currentAsset.Handle);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inName",
                                           DbType.String,
                                           currentAsset.Name);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inMimeType",
                                           DbType.String,
                                           currentAsset.MimeType);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inStorage",
                                           DbType.String,
                                           currentAsset.Storage);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inLength",
                                           DbType.Int32,
                                           currentAsset.Size);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inVersion",
                                           DbType.String,
                                           currentAsset.Version);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inStatus",
                                           DbType.String,
                                           currentAsset.AssetStatus);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inDateModified",
                                           DbType.DateTime,
                                           currentAsset.Date);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inLabel",
                                           DbType.String,
                                           currentAsset.Label);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inAstLanguage",
                                           DbType.String,
                                           currentAsset.Language);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inAssetType",
                                           DbType.String,
                                           currentAsset.AssetType);
                    dbAsset.AddInParameter(cmdAsset, 
                                           "inPublishName", 
                                           DbType.String, 
                                           currentAsset.PublishName);
                    // The record's ClientID is sent as the server id, which is the same parameter
                    // name the single-server constructor filters on.
                    dbAsset.AddInParameter(cmdAsset, 
                                               "inServerId", 
                                               DbType.String, 
                                               currentAsset.ClientID);
                    dbAsset.AddInParameter(cmdAsset, 
                                           "inPublishAsPDF", 
                                           DbType.Boolean, 
                                           currentAsset.PublishAsPDF);
                    // Only a record already in the publishingPdf status gets real paths: the
                    // publish location, and the storage location joined directly to the record's
                    // Storage with no separator added. All other records send empty strings for
                    // both.
                    if (currentAsset.AssetStatus == AssetStatus.publishingPdf)
                    {
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inPubPath", 
                                               DbType.String, 
                                               DocumentManagerData.Instance.PublishStorageLoc);
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inStorageLoc", 
                                               DbType.String, 
                                               DocumentManagerData.Instance.StorageLocation + currentAsset.Storage);
                    }
                    else
                    {
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inPubPath", 
                                               DbType.String, 
                                               "");
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inStorageLoc", 
                                               DbType.String, 
                                               "");
                    }
                    // Turns the comma list into a slash path with a trailing slash, so
                    // "news,sports" becomes "news/sports/" and an empty value becomes "/". The
                    // record itself is changed, so inserting the same record again would produce
                    // "news/sports//".
                    string[] tokens = currentAsset.PubFolderPath.Split(',');
                    currentAsset.PubFolderPath = "";
                    foreach (string token in tokens)
                    {
                        currentAsset.PubFolderPath += token + "/";
                    }
                    dbAsset.AddInParameter(cmdAsset, 
                                           "inPubFolderPath", 
                                           DbType.String, 
                                           currentAsset.PubFolderPath);
                    try
                    {
                        // Each record runs as its own command, so one failed insert does not stop
                        // the others. On failure, the record's Name is cleared and the message is
                        // stored in Error.
                        dbAsset.ExecuteNonQuery(cmdAsset);
                    }
                    catch (Exception ex)
                    {
                        ((AssetData)enumAs.Current).Name = "";
                        ((AssetData)enumAs.Current).Error = ex.Message;
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Removes each record with astdata_delete. As in CreateAssets, one failed delete does not
        /// stop the others; its message is kept in that record's Error.
        /// </summary>
        public void RemoveAssets()
        {
            for (int i = 0; i < this.Count; i++)
            {
                try
                {
                    ((AssetData)this[i]).Remove();
                }
                catch (Exception ex)
                {
                    ((AssetData)this[i]).Error = ex.Message;
                }
            }
        }

        /// <summary>
        /// Set the status of a set of assets.
        /// </summary>
        /// <param name="newState"></param>
        public SetMultipleStateResult[] SetState(AssetStatus newState)
        {
            // One result per record, at the same index as the record in this list, so callers can
            // match results to records by position.
            SetMultipleStateResult[] results = new SetMultipleStateResult[this.Count];
            Database dbAsset = new DatabaseProviderFactory().CreateDefault();
            for (int i = 0; i < this.Count; i++)
            {
                AssetData data = (AssetData)this[i];
                results[i] = new SetMultipleStateResult();
                // Each record gets its own command and its own try block, so a failing update is
                // reported in that record's result and the loop continues.
                DbCommand cmdAsset = dbAsset.GetStoredProcCommand("astdatarev_update_status");
                try
                {
                    dbAsset.AddInParameter(cmdAsset,
                                           "inId",
                                           DbType.String,
                                           data.ID);
                    dbAsset.AddInParameter(cmdAsset,
                                           "inStatus",
                                           DbType.String,
                                           newState.ToString());
                    // The modified time is taken in UTC at the moment each record is updated, so
                    // records in one call can carry slightly different times.
                    dbAsset.AddInParameter(cmdAsset,
                                           "inDateModified",
                                           DbType.DateTime,
                                           DateTime.UtcNow);
                    dbAsset.AddInParameter(cmdAsset, 
                                           "inName",
                                           DbType.String,
                                           data.Name);
                    dbAsset.AddInParameter(cmdAsset,
                                               "inServerId",
                                               DbType.String,
                                               data.ClientID);
                    // Choosing publishingPdf sets the PDF flag and fills the publish and storage
                    // paths the same way CreateAssets does. Any other status clears the flag and
                    // sends empty paths.
                    if (newState == AssetStatus.publishingPdf)
                    {
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inPublishAsPDF",
                                               DbType.Boolean,
                                               true);
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inPubPath",
                                               DbType.String, 
                                               DocumentManagerData.Instance.PublishStorageLoc);
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inStorageLoc",
                                               DbType.String,
                                               DocumentManagerData.Instance.StorageLocation + data.Storage);
                    }
                    else
                    {
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inPublishAsPDF",
                                               DbType.Boolean,
                                                false);
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inPubPath",
                                               DbType.String, 
                                               "");
                        dbAsset.AddInParameter(cmdAsset, 
                                               "inStorageLoc",
                                               DbType.String,
                                               "");
                    }
                    // PubFolderPath is sent as stored on the record, without the comma-to-slash
                    // step that CreateAssets performs.
                    dbAsset.AddInParameter(cmdAsset, 
                                           "inPubFolderPath",
                                           DbType.String,
                                           data.PubFolderPath);
                    dbAsset.ExecuteNonQuery(cmdAsset);
                    results[i].Succeeded = true;
                    results[i].ErrorMessage = "";
                }
                catch (Exception ex)
                {
                    results[i].Succeeded = false;
                    results[i].ErrorMessage = ex.Message;
                }
            }
            return results;
        }
        /// <summary>
        /// Find an object in the collection by searching for Id or name
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="findType"></param>
        /// <returns></returns>
        public int IndexOf(object obj, enFindType findType)
        {
            // Returns the index of the first record whose ID or Name equals obj under
            // case-sensitive ordinal string comparison. It returns -1 when nothing matches or when
            // findType is neither id nor name. obj must be a string or null; any other type makes
            // the cast throw.
            switch (findType)
            {
                case enFindType.id:
                    for (int i = 0; i < this.Count; i++)
                    {
                        if (((AssetData)this[i]).ID == (string)obj)
                        {
                            return i;
                        }
                    }
                    break;
                // Names need not be unique, so only the earliest matching record's index is
                // returned.
                case enFindType.name:
                    for (int i = 0; i < this.Count; i++)
                    {
                        if (((AssetData)this[i]).Name == (string)obj)
                        {
                            return i;
                        }
                    }
                    break;
            }
            return -1;
        }
        #endregion
    }
}
