namespace Jallavik.ASM.UnknownDocuments
{
    using System;
    using System.IO;
    using Jallavik.ASM.AssetConfig;
    using Jallavik.ASM.PluginManager;

    /// <summary>
    /// Custom extension of Asset, used to handle asset publishing and retrieval for unknown media type.
    /// </summary>
    /// <remarks>Create a constructor, and two public methods:
    /// 1)	Constructor(AssetData asset)
    /// 2)  constructor(AssetMetaData assetMetaData)
    /// 3)	bool retrieve(AssetData asset, Jallavik.ASM.AssetConfig.InstanceType instanceType, string param, string destFileName)
    /// 4)	bool handlePublish(AssetData asset)
    /// 
    /// constructor:
    /// 1)	The contructor takes an AssetData instance as a parameter, and constructs the
    /// asset instance based on the contents of the AssetData instance. 
    /// 2)	The contructor takes an AssetMetaData instance as a parameter, and constructs the
    /// asset instance based on the contents of the AssetMetaData instance. 
    /// 
    /// retrieve:
    /// This method is called when an Asset of the particular Media Type needs to be dowloaded from a storage 
    /// location to the consumer computed feed storage location. For example before showing a preview of the 
    /// asset, the asset is downloaded to the consumer feed location, before the preview is constructed, using the
    /// View method of ImageAssetDataDisplay class.
    /// Param asset: The asset that needs to be downloaded.
    /// Param instanceType: The instance type of asset, that is being downloaded. (Active, Dormant or History).
    /// Param param: currently not used.
    /// Param destFileName: The destination storage location where the asset should be downloaded.
    /// 
    /// handlePublish:
    /// This method is called when an Asset of the particular Media Type gets revision, which in turn means that
    /// a file copy from upload feed to the storage feed needs to be performed with the new asset file name. The
    /// ASM infrastructure asks the AssetManagement Admin system to publish the asset, the AssetManagement Admin
    /// in turn asks the relevant Asset Framework to perform the publish.
    /// Param asset: An AssetData instance, that specifies the asset, which is being published.
    /// </remarks>
    public class UnknownAsset : Asset
    {
        /// <summary>
        /// The contructor takes an AssetData instance as a parameter, and constructs the asset instance
        /// based on the contents of the AssetData instance.
        /// </summary>
        /// <param name="asset">The asset details parameter to this constructor will be an AssetData instance.</param>
        public UnknownAsset(AssetData asset) : base(asset)
        {
        }

        /// <summary>
        /// The contructor takes an AssetMetaData instance as a parameter, and constructs the asset instance
        /// based on the contents of the AssetMetaData instance.
        /// </summary>
        /// <param name="assetMetaData">The asset meta data parameter to this constructor will be an AssetMetaData instance.</param>
        public UnknownAsset(AssetMetaData assetMetaData) : base(assetMetaData)
        { }

        /// <summary>
        /// Called when an Asset of the particular Media Type gets revision, which in turn means that a file copy
        /// from upload feed to the storage feed needs to be performed with the new asset file name. The
        /// ASM infrastructure asks the AssetManagement Admin system to publish the asset, the AssetManagement Admin
        /// in turn asks the relevant Asset Framework to perform the publish.
        /// </summary>
        /// <param name="asset">An AssetData instance, that specifies the asset, which is being published.</param>
        /// <returns>boolean</returns>
        public bool HandlePublish(AssetData asset)
        {
            string destFileName = asset.ID + "." + ConfigManager.GetExtensionFromName(asset.Handle);
            string uploadStorageLoc = asset.Storage + "/" + asset.Name;
            if (File.Exists(uploadStorageLoc))
            {
                File.Copy(uploadStorageLoc, DocumentManagerData.Instance.PublishStorageLoc + destFileName, true);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called when an Asset of the particular Media Type needs to be dowloaded from a storage 
        /// location to the consumer computed feed storage location. For example before showing a preview of the 
        /// asset, the asset is downloaded to the consumer feed location, before the preview is constructed, using 
        /// the View method of ImageAssetDataDisplay class.
        /// </summary>
        /// <param name="asset">The asset that needs to be downloaded.</param>
        /// <param name="instanceType">The instance type of asset, that is being downloaded. (Active, Dormant or History).</param>
        /// <param name="param">currently not used.</param>
        /// <param name="destFileName">The destination storage location where the asset should be downloaded.</param>
        /// <returns>boolean</returns>
        public bool Retrieve(AssetData asset, InstanceType instanceType, string param, string destFileName)
        {
            return true;
        }
    }
}
