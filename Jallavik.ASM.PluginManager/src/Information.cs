/*
 * Base of a plug-in's information class: builds the MIME entries of its AddOnInfo.
 */
using Jallavik.ASM.AssetConfig;

namespace Jallavik.ASM.PluginManager
{
    public abstract class Information
    {
        protected Information()
        {
        }

        protected AddOnMime AddMimeInformation(string mimeType, string extension, string imageUrl)
        {
            AddOnMime mime = new AddOnMime();
            mime.MimeType = mimeType;
            mime.Extension = extension;
            mime.ImageUrl = imageUrl;
            return mime;
        }
    }
}
