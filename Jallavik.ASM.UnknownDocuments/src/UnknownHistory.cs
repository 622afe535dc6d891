/*
 * Subclasses History with no added members, passing each constructor's arguments unchanged to the
 * matching base constructor.
 */
using System;
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.PluginManager;

namespace Jallavik.ASM.UnknownDocuments
{
    public class UnknownHistory : History
    {
        /// <summary>
        /// Protected internal, so only this assembly or derived classes can construct instances.
        /// </summary>
        protected internal UnknownHistory(AssetData asset, String nonPathPart)
            : base(asset, nonPathPart)
        {
        }

        protected internal UnknownHistory(AssetData asset)
            : base(asset)
        {
        }
    }
}
