/*
 * Publishes an office document asset by copying its stored file into the publish storage folder,
 * named by asset ID and extension.
 */
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.PluginManager;
using System.IO;

namespace Jallavik.ASM.OfficeDocuments
{
	public class OfficeAsset : Asset
	{
		public OfficeAsset(AssetData asset) : base(asset)
		{
		}

		public OfficeAsset(AssetMetaData assetMetaData) : base(assetMetaData)
		{
		}

		public bool HandlePublish(AssetData asset)
		{
			// Example: ID 42 whose Handle gives extension docx becomes 42.docx; the copy
			// overwrites any earlier published file of that name.
			string toFile = asset.ID + "." + ConfigManager.GetExtensionFromName(asset.Handle);
			string fromFile = asset.Storage + "/" + asset.Name;
			if (File.Exists(fromFile))
			{
				File.Copy(fromFile , DocumentManagerData.Instance.PublishStorageLoc + toFile, true);
			}
			else
			{
				return false;
			}
			return true;
		}
		public bool Retrieve(AssetData asset, InstanceType instanceType, string param, string destFileName)
		{
			return true;
		}
	}
}
