namespace Jallavik.ASM.UnknownDocuments
{
    using System;
    using System.Net;
    using System.Text;
    using Jallavik.ASM.AssetConfig;
    using Jallavik.ASM.AssetConfig.Utilities;
    using Jallavik.ASM.PluginManager;

    /// <summary>
    /// Custom extension of Display, used to display assets of unknown media type.
    /// </summary>
    public class UnknownDisplay : Display
    {
        public UnknownDisplay()
            : base()
        {
        }

        /// <summary>
        /// When the Asset Management Browsers are used to edit / open a asset, then the html generated
        /// for placing the editor / opener object, matching the Asset Framework is received by calling this method.
        /// </summary>
        /// <param name="ast">The asset, that needs to be edited.</param>
        /// <param name="displayData">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetEditSnippet(AssetData ast, DisplayMetaData displayData)
        {
            string strStoreName = ConfigManager.GetNameForStore();
            string strhtml = "";

            strhtml += "<script language=\"JavaScript1.2\" src=\"" + displayData.Root + displayData.AppName + "EktAsset/ektmassupload.js\"></script>\r\n";
            strhtml += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";

            strhtml += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
            strhtml += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
            strhtml += "EktAsset.parameters.path = \"" + displayData.Root + displayData.AppName + "EKTASSET/\";\r\n";
            strhtml += "EktAsset.parameters.editorSetMethod = \"CheckOut\";\r\n";
            strhtml += "EktAsset.parameters.Protocol = \"" + displayData.Protocol + "\";\r\n";
            strhtml += "EktAsset.parameters.Server = \"" + displayData.ServerName + "\";\r\n";
            strhtml += "EktAsset.parameters.File = \"" + JsString(ast.Handle) + "\";\r\n";
            strhtml += "EktAsset.parameters.AssetID = \"" + ast.ID + "\";\r\n";
            strhtml += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
            strhtml += "EktAsset.parameters.Application = \"" + displayData.AppName + "\";\r\n";
            strhtml += "EktAsset.parameters.DomainName = \"" + displayData.MachineName + "\";\r\n";
            strhtml += "EktAsset.parameters.Multiple = \"2\";\r\n";
            strhtml += "EktAsset.parameters.FileTypes = \"" + DocumentManagerData.Instance.FileTypes + "\";\r\n";
            strhtml += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
            strhtml += "}\r\n//-->\r\n</script>\r\n ";

            strhtml += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
            return (strhtml);
        }

        /// <summary>
        /// This method is called when an asset of the particular Media Type needs to be added to the CMS repository.
        /// </summary>
        /// <param name="displayData">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetAddSnippet(DisplayMetaData displayData)
        {
            string strStoreName = ConfigManager.GetNameForStore();
            string strhtml = "";

            strhtml += "<script language=\"JavaScript1.2\" src=\"" + displayData.Root + displayData.AppName + "EktAsset/ektmassupload.js\"></script>\r\n";
            strhtml += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";

            strhtml += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
            strhtml += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
            strhtml += "EktAsset.parameters.path = \"" + displayData.Root + displayData.AppName + "EKTASSET/\";\r\n";
            strhtml += "EktAsset.parameters.editorSetMethod = \"CreateNewAsset\";\r\n";
            strhtml += "EktAsset.parameters.Titlebar = \"0\";\r\n";
            strhtml += "EktAsset.parameters.Protocol = \"" + displayData.Protocol + "\";\r\n";
            strhtml += "EktAsset.parameters.Server = \"" + displayData.ServerName + "\";\r\n";
            strhtml += "EktAsset.parameters.File = \"\";\r\n";
            strhtml += "EktAsset.parameters.AssetID = \"" + strStoreName + "\";\r\n";
            strhtml += "EktAsset.parameters.TID = \"" + strStoreName + "\";\r\n";
            strhtml += "EktAsset.parameters.Application = \"" + displayData.AppName + "\";\r\n";
            strhtml += "EktAsset.parameters.DomainName = \"" + displayData.MachineName + "\";\r\n";
            strhtml += "EktAsset.parameters.FileTypes = \"" + DocumentManagerData.Instance.FileTypes + "\";\r\n";
            if (displayData.Multiple == true)
            {
                strhtml += "EktAsset.parameters.Multiple = \"1\";\r\n";
            }
            else
            {
                strhtml += "EktAsset.parameters.Multiple = \"0\";\r\n";
            }
            strhtml += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
            strhtml += "}\r\n//-->\r\n</script>\r\n ";

            strhtml += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
            return (strhtml);
        }

        /// <summary>
        /// Method is used to generate a html snippet, when users want to view a asset within a web page.
        /// </summary>
        /// <param name="asset">The asset that is being displayed in a browser.</param>
        /// <param name="displayViewMeta">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetViewSnippet(AssetData asset, DisplayViewMetaData displayViewMeta)
        {
            string strhtml = "";
            string strExt = ConfigManager.GetExtensionFromName(asset.Handle);
            string destFileName;
            switch (displayViewMeta.InstanceType)
            {
                case InstanceType.publish:
                    // fetch asset from public feed?
                    destFileName = asset.ID + "." + strExt;
                    strhtml += "<title>" + HtmlText(asset.Handle) + "</title>\r\n";
                    strhtml += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:500px; width:1px; float:right\"></div>\r\n";
                    strhtml += "<iframe src=\"" + displayViewMeta.Root + UrlHelper.PublishStorageName + destFileName + "\" title=\"" + HtmlText(asset.Handle)
                        + "\" width=\"100%\" height=\"100%\" frameborder=\"0\" marginwidth=\"0\" marginheight=\"0\" scrolling=\"yes\"></iframe>\r\n";
                    strhtml += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";

                    break;
                case InstanceType.version:
                    strhtml += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName
                        + "EktAsset/ektmassupload.js\"></script>\r\n";
                    strhtml += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";

                    strhtml += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
                    strhtml += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
                    strhtml += "EktAsset.parameters.path = \"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/\";\r\n";
                    strhtml += "EktAsset.parameters.editorSetMethod = \"ViewAsset\";\r\n";
                    strhtml += "EktAsset.parameters.Titlebar = \"1\";\r\n";
                    strhtml += "EktAsset.parameters.Protocol = \"" + displayViewMeta.Protocol + "\";\r\n";
                    strhtml += "EktAsset.parameters.Server = \"" + displayViewMeta.ServerName + "\";\r\n";
                    strhtml += "EktAsset.parameters.File = \"" + JsString(asset.Handle) + "\";\r\n";
                    strhtml += "EktAsset.parameters.AssetID = \"" + asset.ID + "\";\r\n";
                    strhtml += "EktAsset.parameters.VersionID = \"" + JsString(displayViewMeta.Param) + "\";\r\n";
                    strhtml += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
                    strhtml += "EktAsset.parameters.Application = \"" + displayViewMeta.AppName + "\";\r\n";
                    strhtml += "EktAsset.parameters.DomainName = \"" + displayViewMeta.MachineName + "\";\r\n";
                    strhtml += "EktAsset.parameters.FileTypes = \"" + DocumentManagerData.Instance.FileTypes + "\";\r\n";
                    strhtml += "EktAsset.parameters.Multiple = \"3\";\r\n";
                    strhtml += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
                    strhtml += "}\r\n//-->\r\n</script> \r\n";

                    strhtml += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";

                    break;
                default:
                    strhtml += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName
                        + "EktAsset/ektmassupload.js\"></script>\r\n";
                    strhtml += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";

                    strhtml += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
                    strhtml += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
                    strhtml += "EktAsset.parameters.path = \"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/\";\r\n";
                    strhtml += "EktAsset.parameters.editorSetMethod = \"ViewAsset\";\r\n";
                    strhtml += "EktAsset.parameters.Titlebar = \"1\";\r\n";
                    strhtml += "EktAsset.parameters.Protocol = \"" + displayViewMeta.Protocol + "\";\r\n";
                    strhtml += "EktAsset.parameters.Server = \"" + displayViewMeta.ServerName + "\";\r\n";
                    strhtml += "EktAsset.parameters.File = \"" + JsString(asset.Handle) + "\";\r\n";
                    strhtml += "EktAsset.parameters.AssetID = \"" + asset.ID + "\";\r\n";
                    strhtml += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
                    strhtml += "EktAsset.parameters.Application = \"" + displayViewMeta.AppName + "\";\r\n";
                    strhtml += "EktAsset.parameters.DomainName = \"" + displayViewMeta.MachineName + "\";\r\n";
                    strhtml += "EktAsset.parameters.FileTypes = \"" + DocumentManagerData.Instance.FileTypes + "\";\r\n";
                    strhtml += "EktAsset.parameters.Multiple = \"3\";\r\n";
                    strhtml += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
                    strhtml += "}\r\n//-->\r\n</script> \r\n";

                    strhtml += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";

                    break;
            }

            return (strhtml);
        }

        /// <summary>
        /// Method is used to generate a html snippet, when users want to view a asset within a web page.
        /// This method is called when the asset history is being viewed. The method takes in an extra parameter,
        /// the asset revision context, that tells the framework, which revision is being viewed.
        /// </summary>
        /// <param name="asset">The asset that is being displayed in a browser.</param>
        /// <param name="assetRevision">Revision of the asset.</param>
        /// <param name="displayViewMeta">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetViewSnippet(AssetData asset, AssetRevision assetRevision, DisplayViewMetaData displayViewMeta)
        {
            string strhtml = "";
            string strExt = ConfigManager.GetExtensionFromName(asset.Handle);

            strhtml += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName + "EktAsset/ektmassupload.js\"></script>\r\n";
            strhtml += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";

            strhtml += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
            strhtml += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
            strhtml += "EktAsset.parameters.path = \"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/\";\r\n";
            strhtml += "EktAsset.parameters.editorSetMethod = \"ViewAsset\";\r\n";
            strhtml += "EktAsset.parameters.Titlebar = \"1\";\r\n";
            strhtml += "EktAsset.parameters.Protocol = \"" + displayViewMeta.Protocol + "\";\r\n";
            strhtml += "EktAsset.parameters.Server = \"" + displayViewMeta.ServerName + "\";\r\n";
            strhtml += "EktAsset.parameters.File = \"" + JsString(asset.Handle) + "\";\r\n";
            strhtml += "EktAsset.parameters.AssetID = \"" + asset.ID + "\";\r\n";
            strhtml += "EktAsset.parameters.VersionID = \"" + JsString(assetRevision.Handle) + "\";\r\n";
            strhtml += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
            strhtml += "EktAsset.parameters.Application = \"" + displayViewMeta.AppName + "\";\r\n";
            strhtml += "EktAsset.parameters.DomainName = \"" + displayViewMeta.MachineName + "\";\r\n";
            strhtml += "EktAsset.parameters.FileTypes = \"" + DocumentManagerData.Instance.FileTypes + "\";\r\n";
            strhtml += "EktAsset.parameters.Multiple = \"3\";\r\n";
            strhtml += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
            strhtml += "}\r\n//-->\r\n</script> \r\n";

            strhtml += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
            return (strhtml);
        }

        /// <summary>
        /// Method is used to generate a url (link) for accessing a asset when users want to edit the asset.
        /// </summary>
        /// <param name="ast">The asset, that needs to be edited.</param>
        /// <param name="displayData">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetEditUrl(AssetData ast, DisplayMetaData displayData)
        {
            string strURL = displayData.Root + displayData.AppName + "DownloadAsset.aspx?ID=" + ast.ID;
            return (strURL);
        }

        /// <summary>
        /// Method is used to generate a url (link) for accessing a asset when users want to add a new asset.
        /// </summary>
        /// <param name="displayData">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetAddUrl(DisplayMetaData displayData)
        {
            string strURL = "";
            return (strURL);
        }

        /// <summary>
        /// Method is used to generate a url (link) for accessing a asset when users want to view a asset.
        /// </summary>
        /// <param name="asset">The asset that is being displayed in a browser.</param>
        /// <param name="displayViewMeta">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetViewUrl(AssetData asset, DisplayViewMetaData displayViewMeta)
        {
            string strURL = "";
            string destFileName;

            switch (displayViewMeta.InstanceType)
            {
                case InstanceType.publish:
                    // FetchAsset from the public store?
                    destFileName = asset.ID + "." + ConfigManager.GetExtensionFromName(asset.Handle);
                    strURL = displayViewMeta.Root + UrlHelper.PublishStorageName + destFileName;
                    break;
                case InstanceType.version:
                    // DownloadAsset.aspx?history=true&ID=1&version=1_-1 &param.InstanceType=History
                    strURL = displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID="
                        + asset.ID + "&version=" + WebUtility.UrlEncode(displayViewMeta.Param);
                    break;
                default:
                    strURL = displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?ID=" + asset.ID;
                    break;
            }
            return (strURL);
        }

        /// <summary>
        /// Method is used to generate a url (link) for accessing a asset when users want to view the asset history.
        /// This method takes in an extra method parameter, that tells the framework, which revision is being viewed.
        /// </summary>
        /// <param name="asset">The asset that is being displayed in a browser.</param>
        /// <param name="assetRevision">Revision of the asset.</param>
        /// <param name="displayViewMeta">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetViewUrl(AssetData asset, AssetRevision assetRevision
            , DisplayViewMetaData displayViewMeta)
        {
            string strURL = "";

            strURL = displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID="
                + asset.ID + "&version=" + WebUtility.UrlEncode(assetRevision.Handle);
            return (strURL);
        }

        /// <summary>
        /// Method is used to generate a html snippet (HTML Link) for accessing a asset when users want to edit the asset.
        /// </summary>
        /// <param name="ast">The asset, that needs to be edited.</param>
        /// <param name="displayData">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetEditHtml(AssetData ast, DisplayMetaData displayData)
        {
            string strhtml = "";

            strhtml = "<a href=\"" + displayData.Root + displayData.AppName + "DownloadAsset.aspx?ID=" + ast.ID + "\">" + HtmlText(ast.Handle) + "</a>";

            return (strhtml);
        }

        /// <summary>
        /// Method is used to generate a html snippet (HTML Link) for accessing a asset when users want to create 
        /// / add a new asset.
        /// </summary>
        /// <param name="displayData">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetAddHtml(DisplayMetaData displayData)
        {
            string strhtml = "";
            return (strhtml);
        }

        /// <summary>
        /// Method is used to generate a html snippet (HTML Link) for accessing a asset when users want to view the
        /// asset history. This method takes in an extra method parameter, that tells the framework, which revision is being viewed.
        /// </summary>
        /// <param name="asset">The asset that is being displayed in a browser.</param>
        /// <param name="assetRevision">Revision of the asset.</param>
        /// <param name="displayViewMeta">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetViewHtml(AssetData asset, AssetRevision assetRevision
            , DisplayViewMetaData displayViewMeta)
        {
            string strhtml = "";

            strhtml = "<a href=\"" + displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID="
                + asset.ID + "&version=" + WebUtility.UrlEncode(assetRevision.Handle) + "\">" + HtmlText(asset.Handle) + "</a>";
            return (strhtml);
        }

        /// <summary>
        /// Method is used to generate a html snippet (HTML Link) for accessing a asset when users want to view a asset.
        /// </summary>
        /// <param name="asset">The asset that is being displayed in a browser.</param>
        /// <param name="displayViewMeta">Meta data, that contains asset display related information.</param>
        /// <returns>string</returns>
        public string GetViewHtml(AssetData asset, DisplayViewMetaData displayViewMeta)
        {
            string strhtml = "";
            string strExt = ConfigManager.GetExtensionFromName(asset.Handle);
            string destFileName;

            switch (displayViewMeta.InstanceType)
            {
                case InstanceType.publish:
                    destFileName = asset.ID + "." + strExt;
                    strhtml += "<title>" + HtmlText(asset.Handle) + "</title>\r\n";
                    strhtml += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:500px; width:1px; float:right\"></div>\r\n";
                    strhtml += "<iframe src=\"" + displayViewMeta.Root + UrlHelper.PublishStorageName + destFileName + "\" title=\"" + HtmlText(asset.Handle)
                        + "\" width=\"100%\" height=\"100%\" frameborder=\"0\" marginwidth=\"0\" marginheight=\"0\" scrolling=\"yes\"></iframe>\r\n";
                    strhtml += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";

                    break;
                case InstanceType.version:
                    // DownloadAsset.aspx?history=true&ID=1&version=1_-1 &param.InstanceType=History
                    strhtml = "<a href=\"" + displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID="
                        + asset.ID + "&version=" + WebUtility.UrlEncode(displayViewMeta.Param) + "\">" + HtmlText(asset.Handle) + "</a>";
                    break;
                default:
                    strhtml = "<a href=\"" + displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?ID="
                        + asset.ID + "\">" + HtmlText(asset.Handle) + "</a>";
                    break;
            }
            return (strhtml);
        }

        private static string HtmlText(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    case '\'': sb.Append("&#39;"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private static string JsString(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
