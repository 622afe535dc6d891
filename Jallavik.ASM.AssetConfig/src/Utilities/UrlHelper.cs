/*
 * Builds site, application and asset URLs from the current request's server variables and
 * application path, and builds physical paths to the publish folders. Most methods read
 * HttpContext.Current without checking it, so they work only during a request; only
 * GetApplicationPath has a fallback, the executing assembly's folder. The public static folder
 * names can be changed and are read at each call, so changing one affects every URL built
 * afterwards.
 */
using System.IO;
using System.Reflection;
using System.Web;
using Jallavik.Storage;

namespace Jallavik.ASM.AssetConfig.Utilities
{
    public class UrlHelper
    {
        public static string ApplicationName = "assetmanagement/";
        public static string PublishStorageName = "assets/";
        public static string ImageName = "images/";
        public static string PrivatePublishStorageName = "privateAssets/";
        public static string WorkFolder = "uploadedfiles/";
        public static string ImagesFolder = "uploadedimages/";
        public static string MetaDataFileName = "metaconfig.doc";
        public static string MetaDataFileExt = ".doc";

        /// <summary>
        /// The private constructor leaves only the static members usable.
        /// </summary>
        private UrlHelper()
        {
        }

        /// <summary>
        /// Returns the virtual application root (ie, site root)
        /// </summary>
        /// <returns>Trailing-slashed url for app root</returns>
        public static string GetApplicationPath()
        {
            // Inside a request this is the virtual application path. Outside a request it is the
            // file system folder of the executing assembly instead.
            if (HttpContext.Current != null)
            {
                return Text.EnsureTrailingSlash(HttpContext.Current.Request.ApplicationPath);
            }
            return Text.EnsureTrailingSlash(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        /// <summary>
        /// Full Site Url (e.g. http://localhost/mysite)
        /// </summary>
        /// <returns>No trailing slash</returns>
        public static string GetSiteUrl()
        {
            string serverUrl = HttpContext.Current.Request.ApplicationPath;
            // A root application path of a single slash adds nothing, so the host URL is returned
            // alone. Any other path is appended in lowercase, so /MySite becomes the host URL
            // followed by /mysite.
            if (serverUrl.EndsWith("/") && serverUrl.Length == 1)
            {
                return GetHostUrl();
            }
            return GetHostUrl() + serverUrl.ToLower();
        }

        public static string[] GetParamsFromPathInfo(string pathInfo)
        {
            // Empty path info returns null, not an empty array.
            if (pathInfo.Length > 0)
            {
                if (pathInfo.EndsWith("/") && pathInfo.Length > 1)
                {
                    pathInfo = pathInfo.Substring(0, pathInfo.Length - 1);
                }

                // Drops the first character, which is assumed to be the leading slash. For
                // example, /a/b/ becomes a/b and splits into a and b. Doubled slashes leave an
                // empty segment in the array.
                pathInfo = pathInfo.Substring(1, pathInfo.Length - 1);

                return pathInfo.Split('/');
            }
            return null;
        }

        /// <summary>
        /// The full path to the application folder (e.g. c:\inetpub\wwwwroot\mysite\)
        /// </summary>
        /// <returns>Trailing-slashed string</returns>
        public static string GetAppPhysicalPath()
        {
            return Text.EnsureTrailingSlash(HttpContext.Current.Request.ServerVariables["APPL_PHYSICAL_PATH"]);
        }

        /// <summary>
        /// Base site url without an application path
        /// </summary>
        /// <returns>No trailing slash</returns>
        public static string GetHostUrl()
        {
            string a = HttpContext.Current.Request.ServerVariables["SERVER_PORT_SECURE"]; // is this an https call
            // The secure flag counts as https for any value other than missing or 0.
            string protocol = a == null || a.Equals("0") ? "http" : "https";
            string b = HttpContext.Current.Request.ServerVariables["SERVER_PORT"]; // port requested, 80 or 443 are default for http/https
            // Only port 80 is left out, so a secure request on port 443 still gets :443 appended.
            string port = b == "80" ? string.Empty : ":" + b;
            string hostName = HttpContext.Current.Request.ServerVariables["SERVER_NAME"]; // site name requested

            return $"{protocol}://{hostName}{port}";
        }

        public static string GetHost()
        {
            // Applies the same host and port rule as GetHostUrl, without the protocol.
            string b = HttpContext.Current.Request.ServerVariables["SERVER_PORT"]; // port requested, 80 or 443 are default for http/https
            string port = b == "80" ? string.Empty : ":" + b;
            string hostName = HttpContext.Current.Request.ServerVariables["SERVER_NAME"]; // site name requested

            return $"{hostName}{port}";
        }

        public static string GetProtocol()
        {
            string a = HttpContext.Current.Request.ServerVariables["SERVER_PORT_SECURE"]; // is this an https call
            // Returns the scheme with its :// separator, using the same secure-flag test as
            // GetHostUrl.
            if (a != null && !a.Equals("0"))
            {
                return "https://";
            }
            return "http://";
        }

        public static string GetAssetManagementUrl()
        {
            return Text.EnsureTrailingSlash(GetSiteUrl()) + ApplicationName;
        }

        public static string GetAssetManagementImageUrl()
        {
            return Text.EnsureTrailingSlash(GetSiteUrl()) + ApplicationName + ImageName;
        }

        public static string GetAssetManagementPublishUrl(string assetName, string assetPath)
        {
            // The file is looked up under the private publish location, with forward slashes
            // turned into backslashes. assetPath is joined directly between that location and
            // assetName, so it must carry its own separators. If the file is found, the private
            // assets URL is returned; otherwise the public one is. Either URL ends at assetPath
            // and does not include assetName.
            if (StorageClient.Context.File.Exists((DocumentManagerData.Instance.PrivatePublishLoc + assetPath + assetName).Replace("/", "\\")))
            {
                return Text.EnsureTrailingSlash(GetSiteUrl()) + PrivatePublishStorageName + assetPath;
            }

            return Text.EnsureTrailingSlash(GetSiteUrl()) + PublishStorageName + assetPath;
        }

        public static string ConstructPhysicalPath(string path, bool isPrivate)
        {
            if (isPrivate)
            {
                // The folder name's slash becomes a backslash, so a path of D:\site gives
                // D:\site\privateAssets\ here and D:\site\assets\ in the public case.
                return path + Path.DirectorySeparatorChar + PrivatePublishStorageName.Replace("/", @"\");
            }
            return path + Path.DirectorySeparatorChar + PublishStorageName.Replace("/", @"\");
        }
    }
}
