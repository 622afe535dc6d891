/*
 * The request's handler: records the file as an asset on this server, reads it back, writes the
 * view UI of the plug-in that lists its extension (Managed Files' "*" otherwise), then publishes it
 * and writes where the published copy is.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.AssetConfig.Utilities;
using Jallavik.ASM.OfficeDocuments;
using Jallavik.ASM.PluginManager;
using Jallavik.ASM.UnknownDocuments;

namespace Jallavik.ASM.Example
{
    public class AssetHandler : IHttpHandler
    {
        /// <summary>
        /// ASP.NET builds a new handler for each request because this is false, so no handler state
        /// carries between requests.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // The shared configuration gets both publish locations on every request, before any
            // plug-in runs, and the public one is created so it exists when HandlePublish is
            // called.
            DocumentManagerData config = DocumentManagerData.Instance;
            config.PublishStorageLoc = UrlHelper.ConstructPhysicalPath(UrlHelper.GetAppPhysicalPath(), false);
            config.PrivatePublishLoc = UrlHelper.ConstructPhysicalPath(UrlHelper.GetAppPhysicalPath(), true);
            Directory.CreateDirectory(config.PublishStorageLoc);

            string file = context.Request.QueryString["file"];
            string siteAddress = UrlHelper.GetAssetManagementUrl();
            string extension = ConfigManager.GetExtensionFromName(file).ToLowerInvariant();
            // plugins and infos share their order, so the index chosen below picks both a plug-in
            // and its information.
            AbstractAssetManagement[] plugins = { new Documents(), new Unknown() };
            AddOnInfo[] infos = plugins.Select(p => p.GetInformation(siteAddress)).ToArray();
            // The first plug-in whose MIME list names the exact lower-cased extension wins; only
            // if none does is the first one listing "*" taken.
            int chosen = Array.FindIndex(infos, i => Mime(i, extension) != null);
            if (chosen < 0)
            {
                chosen = Array.FindIndex(infos, i => Mime(i, "*") != null);
            }
            AbstractAssetManagement plugin = plugins[chosen];

            AssetData asset = new AssetData();
            asset.ID = ConfigManager.GetNameForStore();
            asset.Handle = asset.Name = Path.GetFileName(file);
            asset.Storage = Path.GetDirectoryName(file);
            asset.Size = (int)new FileInfo(file).Length;
            // The same fallback order as the plug-in choice, so the MIME type comes from the
            // chosen plug-in's own entry.
            asset.MimeType = (Mime(infos[chosen], extension) ?? Mime(infos[chosen], "*")).MimeType;
            asset.Version = "1";
            asset.AssetStatus = AssetStatus.checkedIn;
            asset.ClientID = config.ServerID;
            asset.Create();
            // Reloading gives the stored form of the record, such as a Handle "Report.DOC" kept as
            // "Report.doc", so the view and the published name below use what the database holds.
            asset.AssetDataFromAssetID(asset.ID);

            DisplayViewMetaData view = new DisplayViewMetaData();
            // Enum.Parse is case-sensitive and throws when "ui" is missing or names no UIType
            // member.
            view.UIType = (UIType)Enum.Parse(typeof(UIType), context.Request.QueryString["ui"]);
            view.Root = Text.EnsureTrailingSlash(UrlHelper.GetSiteUrl());
            view.AppName = UrlHelper.ApplicationName;
            view.Protocol = UrlHelper.GetProtocol();
            view.ServerName = UrlHelper.GetHost();
            view.MachineName = config.UserDomain;
            context.Response.Write(infos[chosen].CommonName + " view of asset " + asset.ID + " on server " + config.ServerID + ":\n");
            context.Response.Write(plugin.GetViewUI(asset, view) + "\n");

            // The published name is the asset ID plus the stored handle's extension.
            string published = asset.ID + "." + ConfigManager.GetExtensionFromName(asset.Handle);
            // A false result is reported as the source file missing; the published path and URL
            // are written only on success.
            if (plugin.HandlePublish(asset))
            {
                context.Response.Write("Published to " + config.PublishStorageLoc + published + ", at " + UrlHelper.GetAssetManagementPublishUrl(published, "") + published + "\n");
            }
            else
            {
                context.Response.Write("Not published: " + file + " is missing\n");
            }
        }

        /// <summary>
        /// The first entry whose Extension equals the argument exactly, case included, or null when
        /// none does.
        /// </summary>
        private static AddOnMime Mime(AddOnInfo info, string extension)
        {
            return info.AddOnMimeList.FirstOrDefault(m => m.Extension == extension);
        }
    }
}
