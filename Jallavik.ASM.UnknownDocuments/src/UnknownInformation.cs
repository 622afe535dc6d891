namespace Jallavik.ASM.UnknownDocuments
{
    using System;
    using Jallavik.ASM.AssetConfig;
    using Jallavik.ASM.PluginManager;

    /// <summary>
    /// Custom implementation of the Information abstract class. This class is used to populate information about the plug-in.
    /// </summary>
    /// <remarks>
    /// This class is used to provide information about the plug-in. This information will be used by the framework to 
    /// communicate to CMS400 UI and Asset Management Server about this particular plug-in.
    /// The Information is typically comprised of a plug-in name, and the plug-in managed content extensions. It 
    /// typically generates an informational object of type AddOnInfo.
    /// </remarks>
    public class UnknownInformation : Information
    {
        public UnknownInformation()
            : base()
        {
        }

        /// <summary>
        /// This method is used to inform the Asset Management framework about the plug-in name, generic name to be displayed in the CMS, 
        /// and the managed content extensions. It is much assumed that the plug-in is capable of handling all content with the 
        /// such extensions.
        /// </summary>
        /// <param name="siteAddress">The relative CMS web address of the site in which this plug-in will be used.
        ///                           This paramter is used to calculate asset icon links, so that the link will 
        ///                           work in the context of CMS web site.</param>
        /// <returns>This method returns an AddOnInfo to inform the Asset Management framework about the plug-in name, generic name to be displayed in the CMS, 
        /// and the managed content extensions. It is much assumed that the plug-in is capable of handling all content with the 
        /// such extensions.</returns>
        public AddOnInfo GetInformation(string siteAddress)
        {
            // siteAddress i.e. "http://localhost/cms400me60/"
            // to be used to
            // 1) image icon links etc
            // 2) image preview links.
            string strImageDir = siteAddress + @"images/";
            AddOnInfo addinfo = new AddOnInfo();

            // First fill in the name of the plugin.
            addinfo.PlugIn = "Unknown";

            // Second, fill in the CommonName, i.e. the Plugin name as it would appear in the CMS WorkArea
            addinfo.CommonName = "Managed Files";

            addinfo.SiteAddress = siteAddress;

            // Populate the supported MIME Types
            int i = 0;
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("application/pdf", "pdf", strImageDir + "adobe-pdf.gif");

            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("text/plain", "txt", strImageDir + "ms-notepad.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("text/html", "html", strImageDir + "HTML.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("text/html", "htm", strImageDir + "HTML.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("text/webviewhtml", "htt", strImageDir + "HTML.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("message/rfc822", "mhtml", strImageDir + "HTML.gif");

            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-xbitmap", "bmp", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/gif", "gif", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/jpeg", "jpg", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/jpeg", "jpeg", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-portable-bitmap", "pbm", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-cmx", "cmx", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-icon", "ico", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/cis-cod", "cod", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/ief", "ief", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/pipeg", "jfif", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/jpeg", "jpe", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-portable-graymap", "pgm", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/png", "png", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-portable-anymap", "pnm", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-portable-pixmap", "ppm", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-cmu-raster", "ras", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-rgb", "rgb", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/tiff", "tif", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/tiff", "tiff", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-xbitmap", "xbm", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-xpixmap", "xpm", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-xwindowdump", "xwd", strImageDir + "Image.gif");

            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("application/x-gzip", "gz", strImageDir + "WinZip.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("image/x-xwindowdump", "xwd", strImageDir + "Image.gif");
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("application/zip", "zip", strImageDir + "WinZip.gif");

            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("application/x-shockwave-flash", "swf", strImageDir + "SWF.gif");

            // for unknown MIME Types.
            // This is added to make sure that unknown MIME types are handled when they are added with a 
            // character set as a suffix to the MIME Type e.g. text/html; charset=us-ascii
            addinfo.GetListOfMimes()[i++] = base.AddMimeInformation("", "*", strImageDir + "ms-notepad.gif");

            return (addinfo);
        }

        /// <summary>
        /// This method is used to get the icon url for an asset extension.
        /// </summary>
        /// <param name="extension">The asset's extension, whose image needs to be retrived.</param>
        /// <param name="siteAddress">The relative CMS web address of the site 
        /// in which this plug-in will be used.
        /// This paramter is used to calculate asset icon links, so that the link will 
        /// work in the context of CMS web site.</param>
        /// <returns>string</returns>
        public string GetImageUrl(string @extension, string siteAddress)
        {
            string strImageUrl = siteAddress + @"images/" + "ms-notepad.gif";

            return (strImageUrl);
        }

        /// <summary>
        /// This method is used to get the meta data supported by the plug-in. This meta data will be used by the Asset Management
        /// framework, to generate a UI through with the user can search, based on the meta data.
        /// </summary>
        /// <returns>This method returns a list of the supported meta data.</returns>
        public PluginSearchMetaData[] GetMetaDataSupported()
        {
            System.Collections.ArrayList alMetaDataSupported = new System.Collections.ArrayList();

            PluginSearchMetaData metadata = new PluginSearchMetaData();
            metadata.MetaDataName = "docAuthor";
            metadata.SupportsRange = false;
            metadata.MetaDataValueType = "string";
            alMetaDataSupported.Add(metadata);

            PluginSearchMetaData metadata1 = new PluginSearchMetaData();
            metadata1.MetaDataName = "docKeyWords";
            metadata1.SupportsRange = false;
            metadata1.MetaDataValueType = "string";
            alMetaDataSupported.Add(metadata1);

            PluginSearchMetaData metadata2 = new PluginSearchMetaData();
            metadata2.MetaDataName = "docSubject";
            metadata2.SupportsRange = false;
            metadata2.MetaDataValueType = "string";
            alMetaDataSupported.Add(metadata2);

            PluginSearchMetaData metadata3 = new PluginSearchMetaData();
            metadata3.MetaDataName = "docTitle";
            metadata3.MetaDataValueType = "string";
            metadata3.SupportsRange = false;
            alMetaDataSupported.Add(metadata3);

            PluginSearchMetaData[] objRetVal = new PluginSearchMetaData[alMetaDataSupported.Count];

            for (int j = 0; j < alMetaDataSupported.Count; j++)
            {
                objRetVal[j] = (PluginSearchMetaData)alMetaDataSupported[j];
            }

            return (objRetVal);
        }
    }
}
