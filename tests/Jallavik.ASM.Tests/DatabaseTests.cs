/*
 * Exercises the asset, revision, list and server records against a live database, reading each
 * change back through a new object so the asserts see stored values. Each test class instance gets
 * its own GUID, used as client ID, name suffix and storage path, so per-server lookups and name
 * searches see only that test's rows. The record tests follow one asset from creation through
 * updates, state changes and revisions to removal. The list test creates 85 assets, five more than
 * the chunk size its name gives, so lookups of items at 81 and 82 reach past the first eighty.
 */
using System;
using System.Linq;
using Jallavik.ASM.AssetConfig;
using Xunit;

namespace Jallavik.ASM.Tests
{
    // These run against the MariaDB database that Jallavik.ASM.AssetConfig/sql/start-db.sh sets up.
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test method, so every test gets a different server
        /// ID.
        /// </summary>
        private readonly string server = Guid.NewGuid().ToString();

        /// <summary>
        /// Handle "Report.DOC" and PubFolderPath "news,sports" are given raw; the tests expect them
        /// stored as "Report.doc" and "news/sports/".
        /// </summary>
        private AssetData NewAsset(string name)
        {
            return new AssetData
            {
                ID = Guid.NewGuid().ToString(), Handle = "Report.DOC", Name = name + server, MimeType = "application/msword",
                Storage = "/store/" + server, Size = 10, Version = "1", AssetStatus = AssetStatus.checkedIn,
                Language = "1033", AssetType = "document", PublishName = "report", ClientID = server, PubFolderPath = "news,sports"
            };
        }

        /// <summary>
        /// A fresh object per load, so nothing set in memory on an earlier object can mask what the
        /// database returned.
        /// </summary>
        private static AssetData Load(string id)
        {
            AssetData asset = new AssetData();
            asset.AssetDataFromAssetID(id);
            return asset;
        }

        [Fact]
        public void AssetRecordsLiveThroughTheirChanges()
        {
            AssetData asset = NewAsset("stored");
            asset.Create();
            // Create rewrites the object's own PubFolderPath: commas become slashes and a trailing
            // slash is added.
            Assert.Equal("news/sports/", asset.PubFolderPath);

            AssetData loaded = Load(asset.ID);
            Assert.Equal("Report.doc", loaded.Handle);
            Assert.Equal(asset.Name, loaded.Name);
            Assert.Equal(10, loaded.Size);
            Assert.Equal(AssetStatus.checkedIn, loaded.AssetStatus);
            Assert.Null(loaded.Label);
            Assert.False(loaded.PublishAsPDF);
            Assert.Equal("news/sports/", loaded.PubFolderPath);
            AssetData named = new AssetData();
            // With "archive" as second argument the same row is still found, shown by its client
            // ID.
            named.AssetDataFromAssetID(asset.ID, "archive");
            Assert.Equal(server, named.ClientID);
            AssetData byStorage = new AssetData();
            // Only this asset carries this test's client ID, so the lookup must return it.
            byStorage.AssetDataForStorageClientID(server);
            Assert.Equal(asset.ID, byStorage.ID);

            // Version goes in as the number 2 and reads back as "2"; "Renamed.DOC" is stored with
            // its extension lower-cased, while "a/" is kept as given.
            loaded.Update("renamed" + server, AssetStatus.saved, 2, "Renamed.DOC", "pub2", "a/");
            loaded.UpdateLabel("final");
            loaded.UpdatePublishName("pub3");
            AssetData updated = Load(asset.ID);
            Assert.Equal("renamed" + server, updated.Name);
            Assert.Equal("Renamed.doc", updated.Handle);
            Assert.Equal("2", updated.Version);
            Assert.Equal(AssetStatus.saved, updated.AssetStatus);
            Assert.Equal("final", updated.Label);
            Assert.Equal("pub3", updated.PublishName);
            Assert.Equal("a/", updated.PubFolderPath);

            // UpdateState moves only the asset, UpdateAssetAndRevisionState moves asset and
            // revision to staged, and after the asset is set to checkedOut,
            // UpdateAssetStateFromRevision copies the revision's staged back onto it.
            updated.UpdateState(AssetStatus.published);
            Assert.Equal(AssetStatus.published, Load(asset.ID).AssetStatus);
            updated.UpdateAssetAndRevisionState(AssetStatus.staged);
            Assert.Equal(AssetStatus.staged, Load(asset.ID).AssetStatus);
            updated.UpdateState(AssetStatus.checkedOut);
            updated.UpdateAssetStateFromRevision();
            Assert.Equal(AssetStatus.staged, Load(asset.ID).AssetStatus);

            AssetData first = new AssetData();
            // The first revision keeps the original name, version "1" and checkedIn, untouched by
            // the later state changes.
            first.AssetDataForIDState(asset.ID, AssetRevisionStatus.checkedIn);
            Assert.Equal(asset.Name, first.Name);
            Assert.Equal("1", first.Version);
            Assert.Equal(AssetStatus.checkedIn, first.AssetStatus);
            AssetData second = new AssetData();
            // The version argument is matched against the revision's name, here the one given in
            // Update; that revision holds the staged state from the step above.
            second.AssetDataForIDVersion(asset.ID, "renamed" + server);
            Assert.Equal("2", second.Version);
            Assert.Equal(AssetStatus.staged, second.AssetStatus);

            updated.Remove();
            // Once removed, a load by ID throws a plain Exception with this message, and the
            // client ID lookup throws as well.
            Exception missing = Assert.Throws<Exception>(() => Load(asset.ID));
            Assert.Equal("Asset requested doesn't exist in the system", missing.Message);
            Assert.Throws<Exception>(() => new AssetData().AssetDataForStorageClientID(server));
        }

        [Fact]
        public void RevisionsAreFoundListedRelabelledAndRemoved()
        {
            AssetData asset = NewAsset("first");
            string firstName = asset.Name;
            asset.Create();
            // Updating with version 2 adds a second revision, under the new name and the published
            // state.
            asset.Update("second" + server, AssetStatus.published, 2, "Report.doc", "report", "");

            AssetRevision latest = new AssetRevision();
            latest.AssetRevisionForHandle("second" + server);
            Assert.Equal("2", latest.Version);
            Assert.Equal(AssetRevisionStatus.published, latest.Status);
            Assert.Equal(asset.ID, latest.ID);

            AssetRevision first = new AssetRevision();
            first.AssetRevisionForIDStatus(asset.ID, AssetRevisionStatus.checkedIn);
            // A revision's Handle holds the asset name it was made under.
            Assert.Equal(firstName, first.Handle);
            first.UpdateLabel("gold");
            AssetRevision labelled = new AssetRevision();
            labelled.AssetRevisionForIDLabel(asset.ID, "gold");
            Assert.Equal(firstName, labelled.Handle);
            Assert.Equal("gold", labelled.Label);
            // A label no revision carries throws rather than giving an empty revision.
            Assert.Throws<Exception>(() => new AssetRevision().AssetRevisionForIDLabel(asset.ID, "silver"));

            // Counts the revisions of this asset for a list kind and its parameter.
            Func<enAssetRevisionListType, object, int> count = (kind, param) => new AssetRevisionDataList(kind, asset.ID, param).Count;
            Assert.Equal(2, count(enAssetRevisionListType.assetId, null));
            Assert.Equal(1, count(enAssetRevisionListType.assetIdLabelNotNull, null));
            Assert.Equal(1, count(enAssetRevisionListType.assetIdLabel, "gold"));
            Assert.Equal(1, count(enAssetRevisionListType.assetIdVersion, "second" + server));
            // Both revisions, each of size 10, match the size parameter "0".
            Assert.Equal(2, count(enAssetRevisionListType.assetIdSize, "0"));
            // A date of now matches both revisions; one two days back matches none.
            Assert.Equal(2, count(enAssetRevisionListType.assetIdDateModified, DateTime.UtcNow));
            Assert.Equal(0, count(enAssetRevisionListType.assetIdDateModified, DateTime.UtcNow.AddDays(-2)));
            Assert.Equal(1, count(enAssetRevisionListType.assetIdStatus, AssetRevisionStatus.published));

            labelled.Remove();
            // Removing the labelled first revision leaves the second as the only one, at index 0.
            Assert.Equal("second" + server, ((AssetRevision)new AssetRevisionDataList(enAssetRevisionListType.assetId, asset.ID, null)[0]).Handle);
            Assert.Equal(1, count(enAssetRevisionListType.assetId, null));
        }

        [Fact]
        public void AssetListsWorkInChunksOfEighty()
        {
            AssetDataList created = new AssetDataList();
            for (int i = 0; i < 85; i++)
            {
                created.Add(NewAsset("bulk" + i + "-"));
            }
            // An item reusing the first ID fails on its own: CreateAssets gives it a non-empty
            // Error and blanks its Name, while the 85 others get "".
            AssetData duplicate = NewAsset("duplicate");
            duplicate.ID = ((AssetData)created[0]).ID;
            created.Add(duplicate);
            created.CreateAssets();
            Assert.Equal(85, Enumerable.Range(0, 85).Count(i => ((AssetData)created[i]).Error == ""));
            Assert.NotEqual("", duplicate.Error);
            Assert.Equal("", duplicate.Name);
            // The failed duplicate is dropped so that indexes 0 to 84 line up with the 85 stored
            // rows.
            created.RemoveAt(85);

            AssetDataList onServer = new AssetDataList(server);
            Assert.Equal(85, onServer.Count);
            Assert.Equal("news/sports/", ((AssetData)onServer[0]).PubFolderPath);
            string[] ids = Enumerable.Range(0, 85).Select(i => ((AssetData)created[i]).ID).ToArray();
            AssetData fifth = (AssetData)onServer[5];
            // IndexOf finds the same item by ID or by name, and gives -1 for a name no item has.
            Assert.Equal(5, onServer.IndexOf(fifth.ID, enFindType.id));
            Assert.Equal(5, onServer.IndexOf(fifth.Name, enFindType.name));
            Assert.Equal(-1, onServer.IndexOf("nobody", enFindType.name));

            AssetDataList byIds = new AssetDataList(enAssetListType.assetIds, ids, null);
            // The list keeps the order of the IDs passed in.
            Assert.Equal(ids, Enumerable.Range(0, byIds.Count).Select(i => ((AssetData)byIds[i]).ID));

            ((AssetData)created[81]).UpdateLabel("gold");
            // Index 81 lies past the first eighty IDs, so the label is found only if the second
            // chunk is queried.
            Assert.Equal(ids[81], ((AssetData)new AssetDataList(enAssetListType.assetIdsLabel, ids, "gold")[0]).ID);
            string[] versions = ids.Select(id => "1").ToArray();
            versions[82] = "9";
            // versions runs parallel to ids; index 82, also in the second chunk, asks for "9",
            // which that asset lacks, leaving 84 of 85.
            Assert.Equal(84, new AssetDataList(enAssetListType.assetIdsVersions, ids, versions).Count);

            // One result per asset, each succeeding with an empty message, and the status lists
            // then find all 85 published and none saved.
            SetMultipleStateResult[] results = onServer.SetState(AssetStatus.published);
            Assert.Equal(85, results.Count(r => r.Succeeded && r.ErrorMessage == ""));
            Assert.Equal(85, new AssetDataList(enAssetListType.assetIdsStatus, ids, AssetStatus.published).Count);
            Assert.Empty(new AssetDataList(enAssetListType.assetIdsStatus, ids, AssetStatus.saved).ToArray());

            // A 65-character server ID and a 256-character label exceed their columns; the
            // database's "Data too long" message comes through whatever exception type carries it.
            Assert.Contains("Data too long", Assert.ThrowsAny<Exception>(() => new AssetDataList(new string('x', 65))).Message);
            Assert.Contains("Data too long", Assert.ThrowsAny<Exception>(() => new AssetDataList(enAssetListType.assetIdsLabel, ids, new string('g', 256))).Message);

            onServer.RemoveAssets();
            Assert.Equal(0, new AssetDataList(server).Count);
        }

        [Fact]
        public void ServersAndExistenceChecks()
        {
            string host = "host-" + server;
            Assert.Null(new ServerData().GetServerData(host));
            // A second server with the blank identification " " is created on the same host; the
            // lookup below still returns the first, active and with no PDF callback URL.
            new ServerData(server, host).Create();
            new ServerData { Identification = " ", SiteAddress = host }.Create();
            ServerData found = new ServerData().GetServerData(host);
            Assert.Equal(new object[] { server, host, true, null }, new object[] { found.Identification, found.SiteAddress, found.Active, found.PdfCallbackUrl });
            Assert.Equal(server, new ServerData().GetServerData(host, "archive").Identification);
            Assert.Contains(server, new ServerData().GetAllServerIDs());
            Assert.Contains(server, new ServerData().GetAllServerIDs("archive"));
            // The blank identification " " does not appear among the listed IDs.
            Assert.DoesNotContain(" ", new ServerData().GetAllServerIDs());

            DatabaseManager manager = DatabaseManager.Instance;
            Assert.True(manager.DoesServerExists(server));
            Assert.False(manager.DoesServerExists("no-" + server));

            AssetData asset = NewAsset("exists");
            Assert.False(manager.DoesAssetExists(asset.ID));
            asset.Create();
            Assert.True(manager.DoesAssetExists(asset.ID));
            Assert.True(manager.DoesAssetExistsWithName(asset.Name));
            Assert.False(manager.DoesAssetExistsWithName("no-" + asset.Name));
            // The state is passed as the AssetStatus member name in text.
            Assert.True(manager.DoesAssetExistsWithNameAndState(asset.Name, "checkedIn"));
            Assert.False(manager.DoesAssetExistsWithNameAndState(asset.Name, "published"));

            // An empty or null argument throws ArgumentNullException naming the value in words,
            // not the parameter name.
            Assert.Equal("Server Identification", Assert.Throws<ArgumentNullException>(() => manager.DoesServerExists("")).ParamName);
            Assert.Equal("Asset Identification", Assert.Throws<ArgumentNullException>(() => manager.DoesAssetExists(null)).ParamName);
            Assert.Equal("Asset Name", Assert.Throws<ArgumentNullException>(() => manager.DoesAssetExistsWithName("")).ParamName);
            Assert.Equal("Asset State", Assert.Throws<ArgumentNullException>(() => manager.DoesAssetExistsWithNameAndState("a", "")).ParamName);
        }
    }
}
