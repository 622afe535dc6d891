/*
 * Checks helpers that need no database: text trimming and slashes, enum and history-file mapping,
 * list copies, history and notify-message data, metadata groups, file preparation and event
 * logging. The file tests work on a temporary file, and the log test redirects Mono's event log
 * into a temporary directory, where it reads the written entry back.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.AssetConfig.Utilities;
using Xunit;

namespace Jallavik.ASM.Tests
{
    public class HelperTests
    {
        [Fact]
        public void TextTruncatesAtASpaceAndEndsPathsWithTheirSlash()
        {
            // The cut at 5 characters runs on to the next space and gets "..."; a text with no
            // space after the cut comes back whole, with no ellipsis.
            Assert.Equal("The quick...", Text.TruncateText("The quick brown fox", 5));
            Assert.Equal("Nospacehere", Text.TruncateText("Nospacehere", 3));
            // The tag becomes a space, giving two spaces, and the short result takes no ellipsis.
            Assert.Equal("a  b", Text.TruncateText("a <b>b", 10));
            // The slash added matches the path's style, "/" for a URL and "\" for a Windows path,
            // and one already present is not doubled.
            Assert.Equal("http://site.example/", Text.EnsureTrailingSlash("http://site.example"));
            Assert.Equal("http://site.example/", Text.EnsureTrailingSlash("http://site.example/"));
            Assert.Equal("/", Text.EnsureTrailingSlash("/"));
            Assert.Equal("c:\\inetpub\\", Text.EnsureTrailingSlash("c:\\inetpub"));
            Assert.Equal("c:\\inetpub\\", Text.EnsureTrailingSlash("c:\\inetpub\\"));
        }

        [Fact]
        public void DataUtilMapsNamesToEnumsAndHistoryFiles()
        {
            // Matching ignores case; an unknown name gives enSearchMeta.searchNone even when
            // AssetStatus is asked for.
            Assert.Equal(AssetStatus.checkedIn, DataUtil.StringToEnum(typeof(AssetStatus), "CHECKEDIN"));
            Assert.Equal(enSearchMeta.searchNone, DataUtil.StringToEnum(typeof(AssetStatus), "nothing"));
            Assert.Equal("c:/store/AssetHistory.xml", DataUtil.MakeHistoryXml("c:/store"));
            XmlSerializer xml = new XmlSerializer(typeof(AssetHistory));
            StringWriter history = new StringWriter();
            // The revision array survives an XmlSerializer round trip, shown by its Handle.
            xml.Serialize(history, new AssetHistory { _assetRevisionArray = new[] { new AssetRevision { Handle = "3" } } });
            Assert.Equal("3", ((AssetHistory)xml.Deserialize(new StringReader(history.ToString())))._assetRevisionArray[0].Handle);
        }

        [Fact]
        public void AssetListsAndCopyResultsKeepTheirContents()
        {
            AssetData asset = new AssetData();
            AssetDataList list = new AssetDataList();
            list.Add(asset);
            list.Add(new AssetData());
            list.Add(asset);
            ((BaseDataList)list.Clone()).RemoveAt(0);
            Assert.Equal(3, list.Count);
            Assert.True(list.Equals(list));
            Assert.Equal(2, list.LastIndexOf(asset));
            // With a start index of 1 the search runs backward from there and finds the first copy
            // at 0.
            Assert.Equal(0, list.LastIndexOf(asset, 1));

            CreateMultipleResult result = new CopyMultipleResult();
            result.AssetID = "42";
            Assert.Equal("42", ((CopyMultipleResult)result).AssetID);
        }

        [Fact]
        public void HistoryDataTakesTheFileFromTheAssetAndTheVersionFromTheRevision()
        {
            AssetData asset = new AssetData { Handle = "report.doc", Language = "1033" };
            AssetRevision revision = new AssetRevision { Handle = "3", Label = "final", ID = "42" };
            // FileName and Language come from the asset, while the label, the ID and the version
            // in the URL come from the revision, whose Handle serves as the version.
            HistoryData history = new HistoryData(asset, revision, "/app/");
            Assert.Equal("report.doc", history.FileName);
            Assert.Equal("final", history.Label);
            Assert.Equal("1033", history.Language);
            Assert.Equal("/app/DownloadAsset.aspx?history=true&ID=42&version=3", history.Url);
        }

        private static NotifyMessageData Message(int language, string text)
        {
            return new NotifyMessageData { LanguageID = language, Text = text };
        }

        [Fact]
        public void NotifyMessagesFallBackToTheDefaultLanguage()
        {
            NotifyMessagesData messages = new NotifyMessagesData { Messages = new[] { Message(1033, "en"), Message(1036, "fr") } };
            messages.DefaultLanguageId = 1033;
            Assert.Equal("fr", messages.GetMessage(1036).Text);
            // A language with no message, 1031 or 0, falls back to the default 1033.
            Assert.Equal("en", messages.GetMessage(1031).Text);
            Assert.Equal("en", messages.GetMessage(0).Text);

            NotifyMessagesData noDefault = new NotifyMessagesData { Messages = new[] { Message(1036, "fr") } };
            noDefault.DefaultLanguageId = 1033;
            // With no message in the default language either, a message object still comes back,
            // with MessageType 9.
            Assert.Equal(9, noDefault.GetMessage(1031).MessageType);
        }

        [Fact]
        public void MetaDataGroupAppendsAtTheEndOnly()
        {
            MetaDataGroup group = new MetaDataGroup();
            // Setting index 0 on an empty group appends, and the Convert setter appends after it,
            // giving two items in order.
            group[0] = new FileMetaData { Name = "docTitle", Value = "Plan" };
            group.Convert = new[] { new FileMetaData { Name = "docAuthor" } };
            Assert.Equal(2, group.Count());
            Assert.Equal(new[] { "docTitle", "docAuthor" }, group.Convert.Select(m => m.Name));
            // Index 3 lies past the end at count 2, and -1 is refused on reading as well.
            Assert.Throws<InvalidOperationException>(() => group[3] = new FileMetaData());
            Assert.Throws<InvalidOperationException>(() => group[-1]);
        }

        [Fact]
        public void FileUtilsWaitsForListedFilesOnly()
        {
            // The extension check ignores case, and a name without an extension needs no metadata.
            Assert.True(FileUtils.FileNeedsMetadata("Report.DOCX"));
            Assert.False(FileUtils.FileNeedsMetadata("photo.png"));
            Assert.False(FileUtils.FileNeedsMetadata("README"));

            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            File.WriteAllText(file, "x");
            File.SetAttributes(file, FileAttributes.ReadOnly);
            // The read-only flag is cleared, and TryOpenCreate then leaves the file empty.
            FileUtils.MakeSureFileCanBeOpened(file);
            Assert.False(new FileInfo(file).IsReadOnly);
            FileUtils.TryOpenCreate(file);
            Assert.Equal(0, new FileInfo(file).Length);
        }

        [Fact]
        public void LogUtilsWritesAWarningToTheApplicationLog()
        {
            string logs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // "local:" plus a directory makes Mono keep event logs as files there, so the entry
            // can be read back under Application.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + logs);
            LogUtils.logWarningEvent("disk nearly full");
            string entry = Directory.GetFiles(Path.Combine(logs, "Application"), "*", SearchOption.AllDirectories)
                .Select(File.ReadAllText).Single(t => t.Contains("disk nearly full"));
            // The entry type is written as its number, and the source name checked here appears in
            // the entry.
            Assert.Contains("EntryType: " + (int)System.Diagnostics.EventLogEntryType.Warning, entry);
            Assert.Contains("CMS400", entry);
        }
    }
}
