/*
 * Both constructors pass their arguments unchanged to the base class, adding no state or logic of
 * their own.
 */
namespace Jallavik.ASM.OfficeDocuments
{
    public class OfficeHistory : Jallavik.ASM.PluginManager.History
    {
        #region Constructors

        /// <summary>
        /// Protected internal lets only this assembly and derived classes create instances.
        /// </summary>
        protected internal OfficeHistory(Jallavik.ASM.AssetConfig.AssetData asset, string nonPathPart)
            : base(asset, nonPathPart)
        {
        }

        protected internal OfficeHistory(Jallavik.ASM.AssetConfig.AssetData asset)
            : base(asset)
        {
        }

        #endregion Constructors
    }
}
