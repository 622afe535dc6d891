/*
 * Runs configuration and URL checks inside real ASP.NET application domains, which each Lazy host
 * creates once from a temporary copy of the test output's web.config and assemblies. The test
 * methods call into those domains through the Site proxy. Each Site method first installs a fake
 * HttpContext built from Request, so the server name, port and HTTPS are whatever the check
 * chooses. It then resets or replaces DocumentManagerData.Instance, so configuration is read or
 * set fresh in that domain. Results come back as string arrays whose positions the tests compare.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.AssetConfig.Utilities;
using Jallavik.WindowsServices.Common;
using Xunit;

namespace Jallavik.ASM.Tests
{
    // Hosts a site folder (this folder's web.config, these assemblies in its bin) in-process and
    // runs each check inside a request to it, as the asset server does.
    public class WebTests
    {
        /// <summary>
        /// Created on first use and then shared by every test. The virtual-directory host and the
        /// host whose web.config lacks the DocumentManagerData lines are separate application
        /// domains.
        /// </summary>
        private static readonly Lazy<Site> host = new Lazy<Site>(() => Host("/"));
        private static readonly Lazy<Site> virtualDirectory = new Lazy<Site>(() => Host("/asm"));
        private static readonly Lazy<Site> withoutSection = new Lazy<Site>(() => Host("/", "DocumentManagerData"));

        // Lines of this folder's web.config that contain dropped are left out of the site's copy.
        private static Site Host(string virtualPath, string dropped = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "bin"));
            // Filtering works on whole lines, so the dropped word must appear on every line that
            // should go.
            File.WriteAllLines(Path.Combine(folder, "web.config"), File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.config"))
                .Where(line => dropped == null || !line.Contains(dropped)));
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(dll, Path.Combine(folder, "bin", Path.GetFileName(dll)));
            }
            // The Site type is created in the new domain and only a proxy comes back. That is why
            // Site derives from MarshalByRefObject and why the assemblies are copied to bin.
            return (Site)ApplicationHost.CreateApplicationHost(typeof(Site), virtualPath, folder);
        }

        public class Site : MarshalByRefObject
        {
            private static void InRequest(string server, int port, bool secure)
            {
                // Replaces the current context for this thread, so later calls that read the
                // request see the given server, port and security.
                HttpContext.Current = new HttpContext(new Request(server, port, secure));
            }

            public string[] LoadConfiguration()
            {
                InRequest("localhost", 80, false);
                // Clearing the instance makes the next read load it from web.config again.
                DocumentManagerData.Instance = null;
                DocumentManagerData config = DocumentManagerData.Instance;
                // Servers are counted after the first load, so the difference returned below is 0
                // only if the second load adds no server record.
                int servers = new ServerData().GetAllServerIDs().Length;
                DocumentManagerData.Instance = null;
                string again = DocumentManagerData.Instance.ServerID;
                // These three setters are expected to normalize what they are given: trailing
                // separators are added and WebSharePath is derived from Root.
                config.Root = "http://assets.example";
                config.WebApp = "https://assets.example/ws";
                config.PublishStorageLoc = "d:\\publish";
                // Positions matter: the test reads server IDs at 0 to 2, the change in server
                // count at 3, and the section's values after that.
                return new[]
                {
                    config.ServerID, again, new ServerData().GetServerData(ServiceConfiguration.GetHostName()).Identification,
                    (servers - new ServerData().GetAllServerIDs().Length).ToString(), config.FileTypes, config.StorageLocation,
                    config.LoadBalanced.ToString(), config.UserDomain, config.WebSharePath, config.WebApp, config.PublishStorageLoc
                };
            }

            public string[] ApplicationPathAndServerID()
            {
                InRequest("localhost", 80, false);
                DocumentManagerData.Instance = null;
                // This runs inside the /asm application, so the path is expected to be the virtual
                // directory with a trailing slash.
                return new[] { UrlHelper.GetApplicationPath(), DocumentManagerData.Instance.ServerID };
            }

            public bool HasConfiguration()
            {
                InRequest("localhost", 80, false);
                DocumentManagerData.Instance = null;
                // False when the copied web.config has no DocumentManagerData section.
                return DocumentManagerData.Instance != null;
            }

            public string[] Urls(string server, int port, bool secure, string privateFile)
            {
                InRequest(server, port, secure);
                // The private publish location is the temp file's folder, so that file counts as
                // privately published while other.pdf does not.
                DocumentManagerData.Instance = new DocumentManagerData { PrivatePublishLoc = Path.GetDirectoryName(privateFile) + "/" };
                return new[]
                {
                    UrlHelper.GetApplicationPath(), UrlHelper.GetSiteUrl(), UrlHelper.GetHost(), UrlHelper.GetProtocol(),
                    UrlHelper.GetAssetManagementUrl(), UrlHelper.GetAssetManagementImageUrl(),
                    UrlHelper.GetAssetManagementPublishUrl(Path.GetFileName(privateFile), ""),
                    UrlHelper.GetAssetManagementPublishUrl("other.pdf", "docs/"), UrlHelper.GetAppPhysicalPath()
                };
            }
        }

        private class Request : SimpleWorkerRequest
        {
            private readonly string server;
            private readonly int port;
            private readonly bool secure;

            /// <summary>
            /// Uses default.aspx with an empty query and discards the output. Only the three
            /// overrides below differ from the base request.
            /// </summary>
            public Request(string server, int port, bool secure) : base("default.aspx", "", TextWriter.Null)
            {
                this.server = server;
                this.port = port;
                this.secure = secure;
            }

            public override string GetServerName()
            {
                return server;
            }

            public override int GetLocalPort()
            {
                return port;
            }

            public override bool IsSecure()
            {
                return secure;
            }
        }

        [Fact]
        public void ConfigurationSectionLoadsAndMakesTheServerRecordOnce()
        {
            string[] r = host.Value.LoadConfiguration();
            Assert.NotEqual("", r[0]);
            Assert.Equal(r[0], r[1]);
            Assert.Equal(r[0], r[2]);
            // 0 means the second load found the server record made by the first.
            Assert.Equal("0", r[3]);
            Assert.Equal(new[] { "*.pdf", "/srv/store/", "2", ServiceConfiguration.GetHostName() }, new[] { r[4], r[5], r[6], r[7] });
            // WebSharePath follows Root with assetmanagement/share/ added, and WebApp and
            // PublishStorageLoc each gain a trailing separator.
            Assert.Equal("http://assets.example/assetmanagement/share/", r[8]);
            Assert.Equal("https://assets.example/ws/", r[9]);
            Assert.Equal("d:\\publish\\", r[10]);
        }

        [Fact]
        public void SiteAtAVirtualDirectoryLoadsItsConfiguration()
        {
            string[] r = virtualDirectory.Value.ApplicationPathAndServerID();
            Assert.Equal("/asm/", r[0]);
            Assert.NotEmpty(r[1]);
            Assert.False(withoutSection.Value.HasConfiguration());
        }

        [Fact]
        public void UrlsFollowTheRequestsServerVariables()
        {
            string privateFile = Path.GetTempFileName();
            string[] r = host.Value.Urls("assets.example", 8443, true, privateFile);
            Assert.Equal("/", r[0]);
            // A port other than 80 stays in the host part. On port 80 without HTTPS it is left
            // out, as the second call shows.
            Assert.Equal("https://assets.example:8443", r[1]);
            Assert.Equal("assets.example:8443", r[2]);
            Assert.Equal("https://", r[3]);
            Assert.Equal("https://assets.example:8443/assetmanagement/", r[4]);
            Assert.Equal("https://assets.example:8443/assetmanagement/images/", r[5]);
            // The file that exists in the private location gets the privateAssets URL, while
            // other.pdf goes under assets/ with its subfolder.
            Assert.Equal("https://assets.example:8443/privateAssets/", r[6]);
            Assert.Equal("https://assets.example:8443/assets/docs/", r[7]);
            Assert.EndsWith("/", r[8]);

            string[] plain = host.Value.Urls("assets.example", 80, false, privateFile);
            Assert.Equal("http://assets.example", plain[1]);
            Assert.Equal("assets.example", plain[2]);
            Assert.Equal("http://", plain[3]);

            // Path info is split on slashes with the trailing empty part dropped. Empty input
            // gives null, and a lone slash gives one empty segment.
            Assert.Equal(new[] { "a", "b" }, UrlHelper.GetParamsFromPathInfo("/a/b/"));
            Assert.Null(UrlHelper.GetParamsFromPathInfo(""));
            Assert.Equal(new[] { "" }, UrlHelper.GetParamsFromPathInfo("/"));
            // The physical path gets assets or privateAssets and a backslash appended to the given
            // root, whatever separator the root itself uses.
            Assert.Equal("/site/assets\\", UrlHelper.ConstructPhysicalPath("/site", false));
            Assert.Equal("/site/privateAssets\\", UrlHelper.ConstructPhysicalPath("/site", true));
        }
    }
}
