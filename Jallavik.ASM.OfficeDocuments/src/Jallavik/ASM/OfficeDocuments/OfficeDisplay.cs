/*
 * Builds the HTML fragments, URLs and links that show, add or edit office document assets in a
 * page. The snippet methods emit a script tag that loads the EktAsset client library, then an
 * inline script that fills EktAsset.parameters and calls EktAsset.create. The URL and Html methods
 * point either at DownloadAsset.aspx under the application root or at the published copy that
 * OfficeAsset.HandlePublish writes. displayViewMeta.InstanceType chooses between the publish,
 * version and default views. DocumentManagerData.Instance.ViewType, a shared global read on each
 * call, chooses the script file and whether Multiple is set. Values taken from asset handles and
 * version parameters are JS-, HTML- or URL-encoded to suit where they land.
 */
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.AssetConfig.Utilities;
using Jallavik.ASM.PluginManager;
using System.Net;
using System.Text;

namespace Jallavik.ASM.OfficeDocuments
{
	public class OfficeDisplay : Display
	{
		public OfficeDisplay()
		{
		}

		/// <summary>
		/// Emits the CheckOut editor for an existing asset: the client gets the file by AssetID
		/// with TID DownloadAsset. Titlebar is 0 here and 1 in the view snippets.
		/// </summary>
		public string GetEditSnippet(AssetData asset, DisplayMetaData displayData)
		{
			string name = ConfigManager.GetNameForStore();
			string htmlStr = "";
			htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayData.Root + displayData.AppName + "EKTASSET/ektasset.js\"></script>\r\n";
			// The 1px-wide, 330px-tall float and the 550px-wide clearing div at the end keep the
			// cell at least that size, so the 99% by 99% viewer created inside it has room.
			htmlStr += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";
			htmlStr += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
			// The typeof guard skips the viewer without a script error when ektasset.js did not
			// define EktAsset. reset is called before any parameter is set.
			htmlStr += "if (typeof EktAsset == \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
			htmlStr += "EktAsset.parameters.path = \"" + displayData.Root + displayData.AppName + "EKTASSET/\";\r\n";
			htmlStr += "EktAsset.parameters.editorSetMethod = \"CheckOut\";\r\n";
			htmlStr += "EktAsset.parameters.Titlebar = \"0\";\r\n";
			htmlStr += "EktAsset.parameters.Protocol = \"" + displayData.Protocol + "\";\r\n";
			htmlStr += "EktAsset.parameters.Server = \"" + displayData.ServerName + "\";\r\n";
			htmlStr += "EktAsset.parameters.File = \"" + JsEncode(asset.Handle) + "\";\r\n";
			htmlStr += "EktAsset.parameters.AssetID = \"" + asset.ID + "\";\r\n";
			htmlStr += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
			htmlStr += "EktAsset.parameters.Application = \"" + displayData.AppName + "\";\r\n";
			htmlStr += "EktAsset.parameters.DomainName = \"" + displayData.MachineName + "\";\r\n";
			htmlStr += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
			htmlStr += "}\r\n//-->\r\n</script>\r\n ";
			htmlStr += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
			return (htmlStr);
		}

		/// <summary>
		/// Has the same layout as the edit snippet, but uses editorSetMethod CreateNewAsset with an
		/// empty File. AssetID and TID both take the store name from ConfigManager.GetNameForStore,
		/// because no asset exists yet.
		/// </summary>
		public string GetAddSnippet(DisplayMetaData displayData)
		{
			string name = ConfigManager.GetNameForStore();
			string htmlStr = "";
			htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayData.Root + displayData.AppName + "EKTASSET/ektasset.js\"></script>\r\n";
			htmlStr += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";
			htmlStr += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
			htmlStr += "if (typeof EktAsset == \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
			htmlStr += "EktAsset.parameters.path = \"" + displayData.Root + displayData.AppName + "EKTASSET/\";\r\n";
			htmlStr += "EktAsset.parameters.editorSetMethod = \"CreateNewAsset\";\r\n";
			htmlStr += "EktAsset.parameters.Titlebar = \"0\";\r\n";
			htmlStr += "EktAsset.parameters.Protocol = \"" + displayData.Protocol + "\";\r\n";
			htmlStr += "EktAsset.parameters.Server = \"" + displayData.ServerName + "\";\r\n";
			htmlStr += "EktAsset.parameters.File = \"\";\r\n";
			htmlStr += "EktAsset.parameters.AssetID = \"" + name + "\";\r\n";
			htmlStr += "EktAsset.parameters.TID = \"" + name + "\";\r\n";
			htmlStr += "EktAsset.parameters.Application = \"" + displayData.AppName + "\";\r\n";
			htmlStr += "EktAsset.parameters.DomainName = \"" + displayData.MachineName + "\";\r\n";
			htmlStr += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
			htmlStr += "}\r\n//-->\r\n</script> \r\n";
			htmlStr += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
			return (htmlStr);
		}

		/// <summary>
		/// The publish view is a plain iframe onto the published file. The version and default
		/// views build the EktAsset viewer, and they differ only in that the version view adds
		/// VersionID from displayViewMeta.Param.
		/// </summary>
		public string GetViewSnippet(AssetData asset, DisplayViewMetaData displayViewMeta)
		{
			string htmlStr = "";
			string extension = ConfigManager.GetExtensionFromName(asset.Handle);
			string fileName;
			switch(displayViewMeta.InstanceType)
			{
				case InstanceType.publish:
				{
					// Uses the same ID.extension name that HandlePublish copies to, so the iframe
					// finds that copy. Example: ID 42 with extension pdf gives 42.pdf.
					fileName = asset.ID + "." + extension;
					// The handle is HTML-encoded because it appears both as element text and
					// inside the title attribute.
					htmlStr += "<title>" + WebUtility.HtmlEncode(asset.Handle) + "</title>\r\n";
					htmlStr += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:500px; width:1px; float:right\"></div>\r\n";
					htmlStr += "<iframe src=\"" + displayViewMeta.Root + UrlHelper.PublishStorageName + fileName + "\" title=\"" + WebUtility.HtmlEncode(asset.Handle) + "\" width=\"100%\" height=\"100%\" frameborder=\"0\" marginwidth=\"0\" marginheight=\"0\" scrolling=\"yes\"></iframe>\r\n";
					htmlStr += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
				}
					break;
				case InstanceType.version:
				{
					// ViewType "document" loads ektasset.js. Any other value, null included, loads
					// ektmassupload.js and later sets Multiple to 3.
					if(DocumentManagerData.Instance.ViewType == "document")
					{
						htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/ektasset.js\"></script>\r\n";
					}
					else
					{
						htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/ektmassupload.js\"></script>\r\n";
					}
					htmlStr += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";
					htmlStr += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
					htmlStr += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
					htmlStr += "EktAsset.parameters.path = \"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/\";\r\n";
					htmlStr += "EktAsset.parameters.editorSetMethod = \"ViewAsset\";\r\n";
					htmlStr += "EktAsset.parameters.Titlebar = \"1\";\r\n";
					htmlStr += "EktAsset.parameters.Protocol = \"" + displayViewMeta.Protocol + "\";\r\n";
					htmlStr += "EktAsset.parameters.Server = \"" + displayViewMeta.ServerName + "\";\r\n";
					htmlStr += "EktAsset.parameters.File = \"" + JsEncode(asset.Handle) + "\";\r\n";
					htmlStr += "EktAsset.parameters.AssetID = \"" + asset.ID + "\";\r\n";
					// Param carries the version key. It is JS-encoded here but URL-encoded when it
					// goes into a DownloadAsset.aspx query string.
					htmlStr += "EktAsset.parameters.VersionID = \"" + JsEncode(displayViewMeta.Param) + "\";\r\n";
					htmlStr += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
					htmlStr += "EktAsset.parameters.Application = \"" + displayViewMeta.AppName + "\";\r\n";
					htmlStr += "EktAsset.parameters.DomainName = \"" + displayViewMeta.MachineName + "\";\r\n";
					if(DocumentManagerData.Instance.ViewType != "document")
					{
						htmlStr += "EktAsset.parameters.Multiple = \"3\";\r\n";
					}
					htmlStr += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
					htmlStr += "}\r\n//-->\r\n</script> \r\n";
					htmlStr += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
				}
					break;
				// Every instance type other than publish and version lands here, giving the viewer
				// for the current file with no VersionID.
				default:
				{
					if(DocumentManagerData.Instance.ViewType == "document")
					{
						htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/ektasset.js\"></script>\r\n";
					}
					else
					{
						htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/ektmassupload.js\"></script>\r\n";
					}
					htmlStr += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";
					htmlStr += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
					htmlStr += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
					htmlStr += "EktAsset.parameters.path = \"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/\";\r\n";
					htmlStr += "EktAsset.parameters.editorSetMethod = \"ViewAsset\";\r\n";
					htmlStr += "EktAsset.parameters.Titlebar = \"1\";\r\n";
					htmlStr += "EktAsset.parameters.Protocol = \"" + displayViewMeta.Protocol + "\";\r\n";
					htmlStr += "EktAsset.parameters.Server = \"" + displayViewMeta.ServerName + "\";\r\n";
					htmlStr += "EktAsset.parameters.File = \"" + JsEncode(asset.Handle) + "\";\r\n";
					htmlStr += "EktAsset.parameters.AssetID = \"" + asset.ID + "\";\r\n";
					htmlStr += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
					htmlStr += "EktAsset.parameters.Application = \"" + displayViewMeta.AppName + "\";\r\n";
					htmlStr += "EktAsset.parameters.DomainName = \"" + displayViewMeta.MachineName + "\";\r\n";
					if(DocumentManagerData.Instance.ViewType != "document")
					{
						htmlStr += "EktAsset.parameters.Multiple = \"3\";\r\n";
					}
					htmlStr += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
					htmlStr += "}\r\n//-->\r\n</script> \r\n";
					htmlStr += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
				}
					break;
			}
			return (htmlStr);
		}
		
		/// <summary>
		/// Produces the same output as the version branch of the other overload, but takes the
		/// version key from assetRevision.Handle instead of displayViewMeta.Param.
		/// </summary>
		public string GetViewSnippet(AssetData asset, AssetRevision assetRevision, DisplayViewMetaData displayViewMeta)
		{
			string htmlStr = "";
			string extension = ConfigManager.GetExtensionFromName(asset.Handle);
			htmlStr = "";
			if(DocumentManagerData.Instance.ViewType == "document")
			{
				htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/ektasset.js\"></script>\r\n";
			}
			else
			{
				htmlStr += "<script language=\"JavaScript1.2\" src=\"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/ektmassupload.js\"></script>\r\n";
			}
			htmlStr += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:330px; width:1px; float:right\"></div>\r\n";
			htmlStr += "<script language=\"JavaScript1.2\">\r\n<!--\r\n";
			htmlStr += "if (typeof EktAsset== \"object\")\r\n{\r\nEktAsset.parameters.reset();\r\n";
			htmlStr += "EktAsset.parameters.path = \"" + displayViewMeta.Root + displayViewMeta.AppName + "EKTASSET/\";\r\n";
			htmlStr += "EktAsset.parameters.editorSetMethod = \"ViewAsset\";\r\n";
			htmlStr += "EktAsset.parameters.Titlebar = \"1\";\r\n";
			htmlStr += "EktAsset.parameters.Protocol = \"" + displayViewMeta.Protocol + "\";\r\n";
			htmlStr += "EktAsset.parameters.Server = \"" + displayViewMeta.ServerName + "\";\r\n";
			htmlStr += "EktAsset.parameters.File = \"" + JsEncode(asset.Handle) + "\";\r\n";
			htmlStr += "EktAsset.parameters.AssetID = \"" + asset.ID + "\";\r\n";
			htmlStr += "EktAsset.parameters.VersionID = \"" + JsEncode(assetRevision.Handle) + "\";\r\n";
			htmlStr += "EktAsset.parameters.TID = \"DownloadAsset\";\r\n";
			htmlStr += "EktAsset.parameters.Application = \"" + displayViewMeta.AppName + "\";\r\n";
			htmlStr += "EktAsset.parameters.DomainName = \"" + displayViewMeta.MachineName + "\";\r\n";
			if(DocumentManagerData.Instance.ViewType != "document")
			{
				htmlStr += "EktAsset.parameters.Multiple = \"3\";\r\n";
			}
			htmlStr += "EktAsset.create(\"astViewer\", \"99%\", \"99%\");\r\n";
			htmlStr += "}\r\n//-->\r\n</script> \r\n";
			htmlStr += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
			return (htmlStr);
		}

		/// <summary>
		/// The edit URL is the plain download address by ID, the same one GetViewUrl builds for the
		/// default instance type.
		/// </summary>
		public string GetEditUrl(AssetData asset, DisplayMetaData displayData)
		{
			string htmlStr = displayData.Root + displayData.AppName + "DownloadAsset.aspx?ID=" + asset.ID;
			return (htmlStr);
		}

		public string GetAddUrl(DisplayMetaData displayData)
		{
			string htmlStr = "";
			return(htmlStr);
		}

		/// <summary>
		/// Example: Root "/", AppName "app/", ID 42 and version "1.2 b" give
		/// /app/DownloadAsset.aspx?history=true&amp;ID=42&amp;version=1.2+b. Publish instead gives
		/// Root, then the publish storage name, then 42.ext.
		/// </summary>
		public string GetViewUrl(AssetData asset, DisplayViewMetaData displayViewMeta)
		{
			string htmlStr = "";
			string fileName;
			switch(displayViewMeta.InstanceType)
			{
				case InstanceType.publish:
				{
					fileName = asset.ID + "." + ConfigManager.GetExtensionFromName(asset.Handle);
					htmlStr = displayViewMeta.Root + UrlHelper.PublishStorageName + fileName;
				}
				break;
				case InstanceType.version:
				{
					// The version is URL-encoded because it is a query value: an & or = in it
					// would otherwise split or corrupt the query string.
					htmlStr = displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID=" + asset.ID + "&version=" + WebUtility.UrlEncode(displayViewMeta.Param);
				}
				break;
				default:
				{
					htmlStr = displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?ID=" + asset.ID;
				}
				break;
			}
			return (htmlStr);
		}
		/// <summary>
		/// Builds the same URL as the version branch above, with the version key taken from
		/// assetRevision.Handle.
		/// </summary>
		public string GetViewUrl(AssetData asset, AssetRevision assetRevision, DisplayViewMetaData displayViewMeta)
		{
			string htmlStr = "";
			htmlStr = displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID=" + asset.ID + "&version=" + WebUtility.UrlEncode(assetRevision.Handle);
			return (htmlStr);
		}
		/// <summary>
		/// The link text is the HTML-encoded handle, and the href is the same download URL that
		/// GetEditUrl returns.
		/// </summary>
		public string GetEditHtml(AssetData asset, DisplayMetaData displayData)
		{
			string htmlStr = "<a href=\"" + displayData.Root + displayData.AppName + "DownloadAsset.aspx?ID=" + asset.ID + "\">" + WebUtility.HtmlEncode(asset.Handle) + "</a>";
			return (htmlStr);
		}

		public string GetAddHtml(DisplayMetaData displayData)
		{
			string htmlStr = "";
			return (htmlStr);
		}

		/// <summary>
		/// Gives a link to the revision's download URL, labelled with the asset handle rather than
		/// the revision handle.
		/// </summary>
		public string GetViewHtml(AssetData asset, AssetRevision assetRevision, DisplayViewMetaData displayViewMeta)
		{
			string htmlStr = "<a href=\"" + displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID=" + asset.ID + "&version=" + WebUtility.UrlEncode(assetRevision.Handle) + "\">" + WebUtility.HtmlEncode(asset.Handle) + "</a>";
			return (htmlStr);
		}

		/// <summary>
		/// The publish branch emits the same iframe markup as GetViewSnippet, but with a 500px
		/// minimum height. The version and default branches return a single download link instead
		/// of viewer script.
		/// </summary>
		public string GetViewHtml(AssetData asset, DisplayViewMetaData displayViewMeta)
		{
			string htmlStr = "";
			string fileName;
			switch(displayViewMeta.InstanceType)
			{
				case InstanceType.publish:
				{
					fileName = asset.ID + "." + ConfigManager.GetExtensionFromName(asset.Handle);
					htmlStr += "<title>" + WebUtility.HtmlEncode(asset.Handle) + "</title>\r\n";
					htmlStr += "<table width=\"100%\" height=\"100%\">\r\n<tr><td>\r\n<div style=\"height:500px; width:1px; float:right\"></div>\r\n";
					htmlStr += "<iframe src=\"" + displayViewMeta.Root + UrlHelper.PublishStorageName + fileName + "\" title=\"" + WebUtility.HtmlEncode(asset.Handle) +
						"\" width=\"100%\" height=\"100%\" frameborder=\"0\" marginwidth=\"0\" marginheight=\"0\" scrolling=\"yes\"></iframe>\r\n";
					htmlStr += "<div style=\"height:1px; width:550px; clear:both; overflow:hidden\"></div>\r\n</td></tr>\r\n</table>\r\n ";
				}
					break;
				case InstanceType.version:
				{
					// Assigns htmlStr instead of appending to it; this is harmless because htmlStr
					// is still empty when this branch runs.
					htmlStr = "<a href=\"" + displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?history=true&ID=" + asset.ID + "&version=" + WebUtility.UrlEncode(displayViewMeta.Param) + "\">" +
								WebUtility.HtmlEncode(asset.Handle) + "</a>";
				}
					break;
				default:
				{
					htmlStr = "<a href=\"" + displayViewMeta.Root + displayViewMeta.AppName + "DownloadAsset.aspx?ID=" + asset.ID + "\">" + WebUtility.HtmlEncode(asset.Handle) + "</a>";
				}
					break;
			}
			return (htmlStr);
		}

		private static string JsEncode(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			// The capacity equals the input length; each escaped character takes six characters,
			// so the builder grows as needed.
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				// char.IsLetterOrDigit also accepts non-ASCII letters, so accented names pass
				// through unescaped. A character outside the Basic Multilingual Plane is escaped
				// as two separate surrogate units, which JavaScript rejoins.
				if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == '_' || c == '-')
				{
					sb.Append(c);
				}
				else
				{
					sb.AppendFormat("\\u{0:x4}", (int)c);
				}
			}
			return sb.ToString();
		}
	}
}
