/*
 * Checks the two asset plugins, Documents and Unknown, against fixed inputs: what each reports
 * about itself, the HTML, URL and script snippet it writes for each UI and instance type, and how
 * it publishes a stored file. The constructor gives each test a fresh temporary folder and a new
 * DocumentManagerData.Instance. The plugins read their publish location and allowed file types
 * from that shared static. Because the static is replaced per test, the assembly attribute below
 * turns off parallel test runs for the whole test assembly. Asset and View build the inputs, and
 * Publishes runs the same publish sequence for either plugin.
 */
using System.IO;
using System.Linq;
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.OfficeDocuments;
using Jallavik.ASM.PluginManager;
using Jallavik.ASM.UnknownDocuments;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jallavik.ASM.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Equals View's Root plus AppName, the application URL that the expected download links
        /// are built on.
        /// </summary>
        private const string Site = "http://host.example/am/";
        private readonly string folder;

        public PluginTests()
        {
            // A random folder name under the temp path keeps this test's store and publish files
            // apart from every other run.
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "store"));
            Directory.CreateDirectory(Path.Combine(folder, "publish"));
            // Replaces the process-wide configuration. The publish path ends in a slash, and the
            // file types string is what the Unknown plugin's snippets are expected to echo.
            DocumentManagerData.Instance = new DocumentManagerData { PublishStorageLoc = Path.Combine(folder, "publish") + "/", FileTypes = "*.pdf,*.txt" };
        }

        /// <summary>
        /// Every asset has ID 42 and the stored file stored.bin in the store folder. Only the
        /// handle changes, and its extension is what the published copy and the iframe URLs take;
        /// for example, handle Report.DOC gives 42.DOC.
        /// </summary>
        private AssetData Asset(string handle)
        {
            return new AssetData { ID = "42", Handle = handle, Name = "stored.bin", Storage = Path.Combine(folder, "store") };
        }

        private static DisplayViewMetaData View(UIType ui, InstanceType instance)
        {
            return new DisplayViewMetaData { UIType = ui, InstanceType = instance, Param = "v2", Root = "http://host.example/", AppName = "am/", Protocol = "http", ServerName = "host.example", MachineName = "HOST" };
        }

        /// <summary>
        /// Shared publish check: publishing must fail while the stored file is missing and succeed
        /// once it exists. The copy must then be in the publish folder under the given name with
        /// the same content, and retrieving the current instance must succeed.
        /// </summary>
        private void Publishes(AbstractAssetManagement plugin, string handle, string published)
        {
            AssetData asset = Asset(handle);
            Assert.False(plugin.HandlePublish(asset));
            File.WriteAllText(Path.Combine(folder, "store", "stored.bin"), "content");
            Assert.True(plugin.HandlePublish(asset));
            Assert.Equal("content", File.ReadAllText(Path.Combine(folder, "publish", published)));
            Assert.True(plugin.Retrieve(asset, InstanceType.current, "", ""));
        }

        [Fact]
        public void OfficeDocumentsDescribesItself()
        {
            Documents plugin = new Documents();
            AddOnInfo info = plugin.GetInformation(Site);
            Assert.Equal("Documents", info.PlugIn);
            Assert.Equal("Office Documents", info.CommonName);
            // Eighteen MIME entries are expected, and each image URL is the site URL plus images/
            // and an icon name.
            Assert.Equal(18, info.AddOnMimeList.Length);
            AddOnMime xls = info.AddOnMimeList.Single(m => m.Extension == "xls");
            Assert.Equal("application/vnd.ms-excel", xls.MimeType);
            Assert.Equal(Site + "images/ms-excel.gif", xls.ImageUrl);

            Assert.Equal(Site + "images/ms-powerpoint.gif", plugin.GetImageUrl("pps", Site));
            Assert.Equal(Site + "images/ms-access.gif", plugin.GetImageUrl("mdb", Site));
            // An extension with no icon, or no extension at all, yields just the images folder
            // URL.
            Assert.Equal(Site + "images/", plugin.GetImageUrl("zip", Site));
            Assert.Equal(Site + "images/", plugin.GetImageUrl(null, Site));

            PluginSearchMetaData[] meta = plugin.GetMetaDataSupported();
            Assert.Equal(22, meta.Length);
            Assert.Contains(meta, m => m.MetaDataName == "docPageCount" && m.SupportsRange && m.MetaDataValueType == "long");
        }

        [Fact]
        public void OfficeDocumentsWritesEachUi()
        {
            Documents plugin = new Documents();
            AssetData asset = Asset("Report<1>.doc");
            // The current instance links to the download page by ID, with the handle HTML-encoded
            // as the link text, so <1> shows as &lt;1&gt;.
            Assert.Equal("<a href=\"http://host.example/am/DownloadAsset.aspx?ID=42\">Report&lt;1&gt;.doc</a>", plugin.GetViewUI(asset, View(UIType.html, InstanceType.current)));
            // The publish instance embeds the published copy, named by ID plus the handle's
            // extension, from Root plus assets/.
            Assert.Contains("<iframe src=\"http://host.example/assets/42.doc\"", plugin.GetViewUI(asset, View(UIType.html, InstanceType.publish)));
            Assert.Contains("scrolling=\"yes\"></iframe>", plugin.GetViewUI(asset, View(UIType.html, InstanceType.publish)));
            Assert.Contains("DownloadAsset.aspx?history=true&ID=42&version=v2\">", plugin.GetViewUI(asset, View(UIType.html, InstanceType.version)));
            Assert.Equal("http://host.example/assets/42.doc", plugin.GetViewUI(asset, View(UIType.url, InstanceType.publish)));
            Assert.Equal("http://host.example/am/DownloadAsset.aspx?history=true&ID=42&version=v2", plugin.GetViewUI(asset, View(UIType.url, InstanceType.version)));
            // The label instance has no URL form of its own here and falls back to the plain
            // download URL.
            Assert.Equal("http://host.example/am/DownloadAsset.aspx?ID=42", plugin.GetViewUI(asset, View(UIType.url, InstanceType.label)));

            string snippet = plugin.GetViewUI(asset, View(UIType.snippet, InstanceType.version));
            Assert.Contains("EKTASSET/ektasset.js", snippet);
            Assert.Contains("EktAsset.parameters.File = \"Report\\u003c1\\u003e.doc\";", snippet);
            Assert.Contains("VersionID = \"v2\"", snippet);
            // Unlike the Unknown plugin's snippet, the Office snippet is expected to carry no
            // Multiple parameter.
            Assert.DoesNotContain("Multiple", snippet);
            Assert.Contains("<iframe src=\"http://host.example/assets/42.doc\"", plugin.GetViewUI(asset, View(UIType.snippet, InstanceType.publish)));

            // When a revision is passed, its handle replaces the view's Param as the version. It
            // is URL-encoded in links, with a space written as +, and escaped as a script string
            // in snippets.
            AssetRevision revision = new AssetRevision { Handle = "r 7" };
            Assert.Contains("&version=r+7\">", plugin.GetViewUI(asset, revision, View(UIType.html, InstanceType.current)));
            Assert.EndsWith("&version=r+7", plugin.GetViewUI(asset, revision, View(UIType.url, InstanceType.current)));
            Assert.Contains("VersionID = \"r 7\"", plugin.GetViewUI(asset, revision, View(UIType.snippet, InstanceType.current)));

            // Edit and add share the script editor and differ only in the method it is told to
            // call. Add has no HTML or URL form and returns an empty string.
            Assert.Contains("editorSetMethod = \"CheckOut\"", plugin.GetEditUI(asset, View(UIType.snippet, InstanceType.current)));
            Assert.Equal("http://host.example/am/DownloadAsset.aspx?ID=42", plugin.GetEditUI(asset, View(UIType.url, InstanceType.current)));
            Assert.StartsWith("<a href=", plugin.GetEditUI(asset, View(UIType.html, InstanceType.current)));
            Assert.Contains("editorSetMethod = \"CreateNewAsset\"", plugin.GetAddUI(View(UIType.snippet, InstanceType.current)));
            Assert.Equal("", plugin.GetAddUI(View(UIType.html, InstanceType.current)));
            Assert.Equal("", plugin.GetAddUI(View(UIType.url, InstanceType.current)));
        }

        [Fact]
        public void OfficeDocumentsPublishesTheStoredFile()
        {
            // The handle's extension keeps its case in the published name, so .DOC stays upper
            // case.
            Publishes(new Documents(), "Report.DOC", "42.DOC");
        }

        [Fact]
        public void ManagedFilesDescribesItself()
        {
            Unknown plugin = new Unknown();
            AddOnInfo info = plugin.GetInformation(Site);
            Assert.Equal("Unknown", info.PlugIn);
            Assert.Equal("Managed Files", info.CommonName);
            AddOnMime last = info.AddOnMimeList.Last();
            Assert.Equal("*", last.Extension);
            Assert.Equal("", last.MimeType);
            Assert.Contains(info.AddOnMimeList, m => m.Extension == "pdf" && m.MimeType == "application/pdf");
            Assert.Equal(Site + "images/ms-notepad.gif", plugin.GetImageUrl("pdf", Site));
            // The four supported metadata names are expected in exactly this order.
            Assert.Equal(new[] { "docAuthor", "docKeyWords", "docSubject", "docTitle" }, plugin.GetMetaDataSupported().Select(m => m.MetaDataName));
        }

        [Fact]
        public void ManagedFilesWritesEachUi()
        {
            Unknown plugin = new Unknown();
            AssetData asset = Asset("a&b.pdf");
            // The & in the handle becomes &amp; in the link text, just as < and > did for the
            // Office plugin.
            Assert.Equal("<a href=\"http://host.example/am/DownloadAsset.aspx?ID=42\">a&amp;b.pdf</a>", plugin.GetViewUI(asset, View(UIType.html, InstanceType.current)));
            Assert.Contains("<iframe src=\"http://host.example/assets/42.pdf\"", plugin.GetViewUI(asset, View(UIType.html, InstanceType.publish)));
            Assert.Contains("scrolling=\"yes\"></iframe>", plugin.GetViewUI(asset, View(UIType.snippet, InstanceType.publish)));
            Assert.Contains("&version=v2\">", plugin.GetViewUI(asset, View(UIType.html, InstanceType.version)));
            DisplayViewMetaData quoted = View(UIType.html, InstanceType.version);
            quoted.Param = "2 \"final\"";
            Assert.Contains("&version=2+%22final%22\">", plugin.GetViewUI(asset, quoted));
            quoted.UIType = UIType.snippet;
            Assert.Contains("VersionID = \"2 \\u0022final\\u0022\"", plugin.GetViewUI(asset, quoted));
            Assert.Equal("http://host.example/assets/42.pdf", plugin.GetViewUI(asset, View(UIType.url, InstanceType.publish)));
            Assert.Equal("http://host.example/am/DownloadAsset.aspx?ID=42", plugin.GetViewUI(asset, View(UIType.url, InstanceType.label)));

            string snippet = plugin.GetViewUI(asset, View(UIType.snippet, InstanceType.current));
            Assert.Contains("EktAsset/ektmassupload.js", snippet);
            Assert.Contains("FileTypes = \"*.pdf,*.txt\"", snippet);
            Assert.Contains("File = \"a\\u0026b.pdf\"", snippet);
            // The Multiple value depends on the call: view gives 3 and edit gives 2. Add gives 1
            // when View leaves Multiple at its default, and 0 once it is set to false.
            Assert.Contains("Multiple = \"3\"", snippet);
            Assert.Contains("VersionID = \"v2\"", plugin.GetViewUI(asset, View(UIType.snippet, InstanceType.version)));

            AssetRevision revision = new AssetRevision { Handle = "R&D 7" };
            Assert.EndsWith("&version=R%26D+7", plugin.GetViewUI(asset, revision, View(UIType.url, InstanceType.current)));
            Assert.Contains("&version=R%26D+7\">", plugin.GetViewUI(asset, revision, View(UIType.html, InstanceType.current)));
            Assert.Contains("VersionID = \"R\\u0026D 7\"", plugin.GetViewUI(asset, revision, View(UIType.snippet, InstanceType.current)));

            Assert.Contains("Multiple = \"2\"", plugin.GetEditUI(asset, View(UIType.snippet, InstanceType.current)));
            Assert.Contains("FileTypes = \"*.pdf,*.txt\"", plugin.GetEditUI(asset, View(UIType.snippet, InstanceType.current)));
            DisplayViewMetaData single = View(UIType.snippet, InstanceType.current);
            single.Multiple = false;
            Assert.Contains("Multiple = \"0\"", plugin.GetAddUI(single));
            Assert.Contains("Multiple = \"1\"", plugin.GetAddUI(View(UIType.snippet, InstanceType.current)));
            Assert.Equal("", plugin.GetAddUI(View(UIType.url, InstanceType.current)));
        }

        [Fact]
        public void ManagedFilesPublishesTheStoredFile()
        {
            Publishes(new Unknown(), "notes.txt", "42.txt");
        }
    }
}
