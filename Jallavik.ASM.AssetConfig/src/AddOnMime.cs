/*
 * A plain mutable record of three strings: a MIME type, an image URL and a file extension. The
 * default constructor sets each string to empty, and the copy constructor takes another instance's
 * values.
 */
namespace Jallavik.ASM.AssetConfig
{
    public class AddOnMime
    {
        /* _mimeType - the mimetype must always include the part of the asset association that would be found in an Addon Mime node. */
        private string mimeType;

        /* _imageUrl - if an image specified, the image must be in the same folder that the Collection of Asset Types will look for it. */
        private string imageUrl;

        private string extension;

        /// <summary>
        /// Every field starts as an empty string, so no getter returns null until a setter assigns
        /// one.
        /// </summary>
        public AddOnMime()
        {
            mimeType = "";
            imageUrl = "";
            extension = "";
        }

        /// <summary>
        /// Copies the three strings field by field, so the argument must not be null.
        /// </summary>
        public AddOnMime(AddOnMime mime)
        {
            mimeType = mime.mimeType;
            imageUrl = mime.imageUrl;
            extension = mime.extension;
        }

        public string MimeType
        {
            get { return mimeType; }
            set { mimeType = value; }
        }

        public string ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; }
        }
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }
    }
}
