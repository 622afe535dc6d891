/*
 * Serves as the Office-document plug-in behind AbstractAssetManagement by passing each call
 * straight to a new helper object. OfficeAsset handles retrieval and publishing. OfficeDisplay
 * writes the add, edit and view UI. OfficeInformation supplies add-on details, icon URLs and
 * searchable metadata. No fields are kept, so every call builds its own helper and calls may come
 * in any order.
 */
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.PluginManager;

namespace Jallavik.ASM.OfficeDocuments
{
	public class Documents : AbstractAssetManagement
	{
		public Documents()
		{
		}

        /// <summary>
        /// The asset is given both to the OfficeAsset constructor and to its Retrieve call, and the
        /// bool result is returned unchanged.
        /// </summary>
        public override bool Retrieve(AssetData asset, InstanceType instanceType, string param, string destFileName)
        {
            OfficeAsset oAsset = new OfficeAsset(asset);
            return oAsset.Retrieve(asset, instanceType, param, destFileName);
        }

        /// <summary>
        /// Picks the OfficeDisplay method by UIType. Any value other than html, snippet or url
        /// yields an empty string rather than an error, and a caller cannot tell that apart from an
        /// empty page.
        /// </summary>
        public override string GetEditUI(AssetData asset, DisplayMetaData displayData)
        {
            OfficeDisplay oDisplay = new OfficeDisplay();
            switch(displayData.UIType)
            {
                case UIType.html:
                    return oDisplay.GetEditHtml(asset, displayData);
                case UIType.snippet:
                    return oDisplay.GetEditSnippet(asset, displayData);
                case UIType.url:
                    return oDisplay.GetEditUrl(asset, displayData);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Uses the same three-way dispatch as GetEditUI, but no asset is passed to OfficeDisplay.
        /// </summary>
        public override string GetAddUI(DisplayMetaData displayData)
        {
            OfficeDisplay oDisplay = new OfficeDisplay();
            switch(displayData.UIType)
            {
                case UIType.html:
                    return oDisplay.GetAddHtml(displayData);
                case UIType.snippet:
                    return oDisplay.GetAddSnippet(displayData);
                case UIType.url:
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
                case UIType.html:
                    return oDisplay.GetViewHtml(asset, displayViewData);
                case UIType.snippet:
                    return oDisplay.GetViewSnippet(asset, displayViewData);
                case UIType.url:
                    return oDisplay.GetViewUrl(asset, displayViewData);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Passes the revision to the matching three-argument OfficeDisplay method. Its fallback is
        /// the same empty string.
        /// </summary>
        public override string GetViewUI(AssetData asset, AssetRevision revision, AssetConfig.DisplayViewMetaData displayViewData)
        {
            OfficeDisplay oDisplay = new OfficeDisplay();
            switch (displayViewData.UIType)
            {
                case UIType.html:
                    return oDisplay.GetViewHtml(asset, revision, displayViewData);
                case UIType.snippet:
                    return oDisplay.GetViewSnippet(asset, revision, displayViewData);
                case UIType.url:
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

        /// <summary>
        /// siteAddress is handed on untouched, and OfficeInformation builds the AddOnInfo.
        /// </summary>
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

        /// <summary>
        /// Returns the array from OfficeInformation as it is, adding nothing.
        /// </summary>
        public override PluginSearchMetaData[] GetMetaDataSupported()
        {
            OfficeInformation oInfo = new OfficeInformation();
            return oInfo.GetMetaDataSupported();
        }
    }
}
