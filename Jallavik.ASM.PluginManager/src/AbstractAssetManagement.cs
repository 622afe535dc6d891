/*
 * The contract between the asset server and a file-type plug-in: the server calls these members
 * on the plug-in whose information lists an asset's extension.
 */
using Jallavik.ASM.AssetConfig;

namespace Jallavik.ASM.PluginManager
{
    public abstract class AbstractAssetManagement
    {
        public abstract bool Retrieve(AssetData asset, InstanceType instanceType, string param, string destFileName);

        public abstract string GetEditUI(AssetData asset, DisplayMetaData displayData);

        public abstract string GetAddUI(DisplayMetaData displayData);

        public abstract string GetViewUI(AssetData asset, DisplayViewMetaData displayViewData);

        public abstract string GetViewUI(AssetData asset, AssetRevision revision, DisplayViewMetaData displayViewData);

        public abstract bool HandlePublish(AssetData asset);

        public abstract AddOnInfo GetInformation(string siteAddress);

        public abstract string GetImageUrl(string extension, string siteAddress);

        public abstract PluginSearchMetaData[] GetMetaDataSupported();
    }
}
