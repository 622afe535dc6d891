/*
 * Holds the shared extension-to-icon-index table that OfficeInformation.GetImageUrl fills on first
 * use.
 */
using System.Collections;

internal class ImageTypeCache
{
    internal static Hashtable Indexes;
}
