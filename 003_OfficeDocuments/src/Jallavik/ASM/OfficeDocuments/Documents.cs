using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.PluginManager;

namespace Jallavik.ASM.OfficeDocuments
{
	public class Documents : AbstractAssetManagement
	{
		public Documents()
		{
		}

        public override bool Retrieve(AssetData asset, enInstanceType instanceType, string param, string destFileName)
        {
            OfficeAsset oAsset = new OfficeAsset(asset);
            bool success = oAsset.Retrieve(asset, instanceType, param, destFileName);
            return success;
        }

        public override string GetEditUI(AssetData asset, DisplayMetaData displayData)
        {
            OfficeDisplay oDisplay = new OfficeDisplay();
            switch(displayData.UIType)
            {
                case enUIType.HTML:
                    return oDisplay.GetEditHtml(asset, displayData);
                case enUIType.Snippet:
                    return oDisplay.GetEditSnippet(asset, displayData);
                case enUIType.URL:
                    return oDisplay.GetEditUrl(asset, displayData);
                default:
                    return "";
            }
        }

        public override string GetAddUI(DisplayMetaData displayData)
        {
            OfficeDisplay oDisplay = new OfficeDisplay();
            switch(displayData.UIType)
            {
                case enUIType.HTML:
                    return oDisplay.GetAddHtml(displayData);
                case enUIType.Snippet:
                    return oDisplay.GetAddSnippet(displayData);
                case enUIType.URL:
                    return oDisplay.GetAddUrl(displayData);
                default:
                    return "";
            }
        }

        public override string GetViewUI(AssetData asset, AssetConfig.DisplayViewMetaData displayViewData)
        {
            OfficeDisplay oDisplay = new OfficeDisplay();
            switch(displayViewData.UIType)
            {
                case enUIType.HTML:
                    return oDisplay.GetViewHtml(asset, displayViewData);
                case enUIType.Snippet:
                    return oDisplay.GetViewSnippet(asset, displayViewData);
                case enUIType.URL:
                    return oDisplay.GetViewUrl(asset, displayViewData);
                default:
                    return "";
            }
        }

        public override string GetViewUI(AssetData asset, AssetRevision revision, AssetConfig.DisplayViewMetaData displayViewData)
        {
            OfficeDisplay oDisplay = new OfficeDisplay();
            switch (displayViewData.UIType)
            {
                case enUIType.HTML:
                    return oDisplay.GetViewHtml(asset, revision, displayViewData);
                case enUIType.Snippet:
                    return oDisplay.GetViewSnippet(asset, revision, displayViewData);
                case enUIType.URL:
                    return oDisplay.GetViewUrl(asset, revision, displayViewData);
                default:
                    return "";
            }
        }

        public override bool HandlePublish(AssetData asset)
        {
            OfficeAsset oAsset = new OfficeAsset(asset);
            return oAsset.HandlePublish(asset);
        }

        public override AddOnInfo GetInformation(string siteAddress)
		{
			OfficeInformation oInfo = new OfficeInformation();
			return oInfo.GetInformation(siteAddress);
		}

		public override string GetImageUrl(string extension, string siteAddress)
		{
			OfficeInformation oInformation = new OfficeInformation();
			return oInformation.GetImageUrl(extension, siteAddress);
		}

        public override PluginSearchMetaData[] GetMetaDataSupported()
        {
            OfficeInformation oInfo = new OfficeInformation();
            return oInfo.GetMetaDataSupported();
        }
    }
}
