/*
 * Represents the DocumentManagerData section of the web application's web.config and exposes it as
 * a lazily loaded shared object. Instance finds web.config from the application path: it maps the
 * path through the current request, or uses it as a file path when there is no request. It then
 * opens the section and makes sure a server record exists for this host, storing the record's
 * identification in ServerID. Properties marked ConfigurationProperty read and write section
 * attributes; the location and URL properties live only in fields set by code.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Configuration;
using System.Web.Configuration;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Jallavik.ASM.AssetConfig.Utilities;
using Jallavik.WindowsServices.Common;

namespace Jallavik.ASM.AssetConfig
{
    public sealed class DocumentManagerData : SerializableConfigurationSection
    {
        /// <summary>
        /// Stays null until a web.config with the section is found. A null result is not cached, so
        /// each Instance read repeats the lookup until it succeeds.
        /// </summary>
        private static DocumentManagerData instance = null;
        private static readonly object instanceLock = new object();
        private string _webAppPath;
        private string _webApp;
        private string _requestUrl;
        private string _serverID;
        private string _webRoot;	// http://localhost:82/

        // locations used when uploading documents
        private string _publishStorageLoc;  // \whateva\WebServices\publish\
        private string _privatePublishLoc;
        private string _uploadedFilesLoc;
        private string _uploadedImagesLoc;

        public DocumentManagerData()
        {
        }

        public static DocumentManagerData Instance
        {
            get
            {
                // One request at a time loads the section, so concurrent first requests make one
                // server record.
                lock (instanceLock)
                if (instance == null)
                {
                    // An empty or null application path skips loading entirely, and Instance
                    // returns null.
                    string appPath = UrlHelper.GetApplicationPath();
                    if (!String.IsNullOrEmpty(appPath))
                    {
                        bool bweb = false;

                        // Inside a request the path is virtual, and MapPath turns it into a
                        // physical file path. Outside a request, appPath is used as the file path
                        // directly, so it needs its trailing separator: C:\site\ gives
                        // C:\site\web.config.
                        if (System.Web.HttpContext.Current != null)
                        {
                            bweb = File.Exists(System.Web.HttpContext.Current.Server.MapPath(appPath + "web.config"));
                        }
                        else
                        {
                            bweb = File.Exists(appPath + "web.config");
                        }

                        if (bweb)
                        {
                            // The as cast yields null rather than throwing when the section is
                            // missing or of another type.
                            Configuration config = WebConfigurationManager.OpenWebConfiguration(appPath);
                            instance = config.GetSection("DocumentManagerData") as DocumentManagerData;

                            // Must run after instance is assigned, because it writes ServerID onto
                            // the loaded section; without the section there is nothing to write to.
                            if (instance != null)
                            {
                                MakeSureServerExists();
                            }
                        }
                    }
                }

                return instance;
            }

            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Calls GetServerData with this machine's host name. When that returns null, it builds a
        /// new active record with the store name as Identification, an empty PDF callback URL, the
        /// host name as site address and a UTC modified time, then calls Create. In either case the
        /// record's Identification becomes ServerID.
        /// </summary>
        private static void MakeSureServerExists()
        {
            ServerData serv = new ServerData();
            serv = serv.GetServerData(ServiceConfiguration.GetHostName());
            if (serv == null)
            {
                // no server found for site, create one.
                serv = new ServerData();
                serv.Identification = ConfigManager.GetNameForStore();
                serv.PdfCallbackUrl = "";
                serv.SiteAddress = ServiceConfiguration.GetHostName();
                serv.Active = true;
                serv.DateModified = DateTime.UtcNow;
                serv.Create();
            }
            instance.ServerID = serv.Identification;
        }

        /// <summary>
        /// Gets/Sets the authoritative (legacy) location of AssetData (default = http://localhost/WebServices/)
        /// </summary>
        public string WebAppPath
        {
            get
            {
                return _webAppPath;
            }

            // The value is passed through Text.EnsureTrailingSlash before being kept. WebApp,
            // RequestUrl, Root and PublishStorageLoc do the same; PrivatePublishLoc and the two
            // upload locations store their values unchanged.
            set
            {
                _webAppPath = value;
                _webAppPath = Text.EnsureTrailingSlash(_webAppPath);
            }
        }

        /// <summary>
        /// Gets/Sets the Web Services application.
        /// </summary>
        public string WebApp
        {
            get { return _webApp; }
            set
            {
                _webApp = value;
                _webApp = Text.EnsureTrailingSlash(_webApp);
            }
        }

        /// <summary>
        /// Gets/Sets The root folder used to access the site. Does not include the web service dir.
        /// </summary>
        public string RequestUrl
        {
            get { return _requestUrl; }
            set
            {
                _requestUrl = value;
                _requestUrl = Text.EnsureTrailingSlash(_requestUrl);
            }
        }

        /// <summary>
        /// Not a configuration attribute. It is filled in by MakeSureServerExists whenever the
        /// section is loaded through Instance.
        /// </summary>
        public string ServerID
        {
            get
            {
                return _serverID;
            }

            set
            {
                _serverID = value;
            }
        }

        /// <summary>
        /// StorageLocation and the other ConfigurationProperty members live in the section's
        /// property collection, not in fields, so they reflect the loaded web.config. Setter
        /// changes stay in memory unless the Configuration object is saved.
        /// </summary>
        [ConfigurationProperty("StorageLocation")]
        public string StorageLocation
        {
            get { return (string)this["StorageLocation"]; }
            set { this["StorageLocation"] = value; }
        }

        public string Root
        {
            get
            {
                return _webRoot;
            }

            set
            {
                _webRoot = value;
                _webRoot = Text.EnsureTrailingSlash(_webRoot);

            }
        }

        public string WebSharePath
        {
            get
            {
                // Joins Root, UrlHelper.ApplicationName and the WebShareDir attribute with no
                // separators added. A null Root concatenates as empty, so the result then begins
                // with the application name.
                return _webRoot + UrlHelper.ApplicationName + (string)this["WebShareDir"];
            }
        }

        [ConfigurationProperty("WebShareDir")]
        public string WebShareDir
        {
            get { return (string)this["WebShareDir"]; }
            set { this["WebShareDir"] = value; }
        }

        [ConfigurationProperty("CatalogName")]
        public string CatalogName
        {
            get { return (string)this["CatalogName"]; }
            set { this["CatalogName"] = value; }
        }

        [ConfigurationProperty("CatalogLoc")]
        public string CatalogLoc
        {
            get { return (string)this["CatalogLoc"]; }
            set { this["CatalogLoc"] = value; }
        }

        public string PublishStorageLoc
        {
            get
            {
                return _publishStorageLoc;
            }

            set
            {
                _publishStorageLoc = value;
                _publishStorageLoc = Text.EnsureTrailingSlash(_publishStorageLoc);

            }
        }

        public string PrivatePublishLoc
        {
            get
            {
                return _privatePublishLoc;
            }

            set
            {
                _privatePublishLoc = value;
            }
        }

        public string UploadedFilesLoc
        {
            get
            {
                return _uploadedFilesLoc;
            }

            set
            {
                _uploadedFilesLoc = value;
            }
        }

        public string UploadedImagesLoc
        {
            get
            {
                return _uploadedImagesLoc;
            }

            set
            {
                _uploadedImagesLoc = value;
            }
        }

        [ConfigurationProperty("DomainName")]
        public string DomainName
        {
            get { return (string)this["DomainName"]; }
            set { this["DomainName"] = value; }
        }

        [ConfigurationProperty("InstalledVersion")]
        public string InstalledVersion
        {
            get { return (string)this["InstalledVersion"]; }
            set { this["InstalledVersion"] = value; }
        }

        [ConfigurationProperty("FileTypes")]
        public string FileTypes
        {
            get { return (string)this["FileTypes"]; }
            set { this["FileTypes"] = value; }
        }

        public string ViewType
        {
            get
            {
                // Fixed value: every instance reports "document".
                return "document";
            }
        }

        /// <summary>
        /// XmlIgnore keeps UserName and Password out of XmlSerializer output, while they are still
        /// read from and written to the section's attributes.
        /// </summary>
        [XmlIgnore()]
        [ConfigurationPropertyAttribute("UserName")]
        public string UserName
        {
            get { return (string)this["UserName"]; }
            set { this["UserName"] = value; }
        }

        [XmlIgnore()]
        [ConfigurationPropertyAttribute("Password")]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }

        [ConfigurationPropertyAttribute("UserDomain")]
        public string UserDomain
        {
            get
            {
                // A stored value equal to the literal WS00000 is replaced by the host name on read
                // and written back into the section, so later reads return the host name directly.
                if (this["UserDomain"].ToString().Equals("WS00000"))
                {
                    this["UserDomain"] = ServiceConfiguration.GetHostName();
                }
                return (string)this["UserDomain"];
            }
            set { this["UserDomain"] = value; }
        }

        [ConfigurationPropertyAttribute("PdfGenerator")]
        public string PdfGenerator
        {
            get { return (string)this["PdfGenerator"]; }
            set { this["PdfGenerator"] = value; }
        }

        [ConfigurationPropertyAttribute("LoadBalanced")]
        public int LoadBalanced
        {
            // The attribute value is unboxed straight to int, as with ESyncLoadBalanced and
            // ServicePort.
            get { return (int)this["LoadBalanced"]; }
            set { this["LoadBalanced"] = value; }
        }

        [ConfigurationPropertyAttribute("ESyncLoadBalanced")]
        public int ESyncLoadBalanced
        {
            get { return (int)this["ESyncLoadBalanced"]; }
            set { this["ESyncLoadBalanced"] = value; }
        }

        [ConfigurationPropertyAttribute("ServicePort")]
        public int ServicePort
        {
            get { return (int)this["ServicePort"]; }
            set { this["ServicePort"] = value; }
        }

        [ConfigurationProperty("PublishCatalogName")]
        public string PublishCatalogName
        {
            get { return (string)this["PublishCatalogName"]; }
            set { this["PublishCatalogName"] = value; }
        }

        [ConfigurationProperty("PrivateCatalogName")]
        public string PrivateCatalogName
        {
            get { return (string)this["PrivateCatalogName"]; }
            set { this["PrivateCatalogName"] = value; }
        }

        [ConfigurationProperty("PublishCatalogLoc")]
        public string PublishCatalogLoc
        {
            get { return (string)this["PublishCatalogLoc"]; }
            set { this["PublishCatalogLoc"] = value; }
        }

        [ConfigurationProperty("PrivateCatalogLoc")]
        public string PrivateCatalogLoc
        {
            get { return (string)this["PrivateCatalogLoc"]; }
            set { this["PrivateCatalogLoc"] = value; }
        }
    }
}
