/*
 * Name helpers for stored assets: the extension of a file name, the name with its extension in
 * lower case as the plug-ins' extension tables spell it, and a new unique name for a stored asset
 * or server.
 */
using System;

namespace Jallavik.ASM.AssetConfig
{
    public class ConfigManager
    {
        private ConfigManager()
        {
        }

        /// <summary>
        /// The text after the last dot, or an empty string when the name has no dot.
        /// </summary>
        public static string GetExtensionFromName(string name)
        {
            int dot = name.LastIndexOf('.');
            return dot < 0 ? "" : name.Substring(dot + 1);
        }

        /// <summary>
        /// Report.DOC gives Report.doc; a name without an extension, such as a version number,
        /// comes back as it is.
        /// </summary>
        public static string GetFileWithCorrectExtension(string name)
        {
            int dot = name.LastIndexOf('.');
            return dot < 0 ? name : name.Substring(0, dot + 1) + name.Substring(dot + 1).ToLowerInvariant();
        }

        public static string GetNameForStore()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
