/*
 * Implements every AbstractAssetManagement member by forwarding to a fresh UnknownAsset,
 * UnknownDisplay or UnknownInformation object, with the same structure as the Office plug-in. No
 * state is held, so each call is independent of the others.
 */
using Jallavik.ASM.PluginManager;
using Jallavik.ASM.AssetConfig;

namespace Jallavik.ASM.UnknownDocuments
{
	public class Unknown : AbstractAssetManagement
	{
        /// <summary>
        /// UnknownAsset is built from the asset and then receives it again along with the instance
        /// type, param and destination file name. Its bool is returned directly.
        /// </summary>
        public override bool Retrieve(AssetData asset, InstanceType instanceType, string param, string destFileName)
		{
		    UnknownAsset assetObj = new UnknownAsset(asset);
                return assetObj.Retrieve(asset, instanceType, param, destFileName);
		}

		public override string GetEditUI(AssetData asset, DisplayMetaData displayData)
		{
			UnknownDisplay display = new UnknownDisplay();
			
			// Dispatches on UIType: html, snippet and url each map to their own UnknownDisplay
			// method. Anything else falls to the default and returns an empty string.
			switch (displayData.UIType)
			{
				case UIType.html:
					return display.GetEditHtml(asset, displayData);
				case UIType.snippet:
					return display.GetEditSnippet(asset, displayData);
				case UIType.url:	
					return display.GetEditUrl(asset, displayData);
				default :
					return "";
			}
		}

		public override string GetAddUI(DisplayMetaData displayData)
		{
			UnknownDisplay display = new UnknownDisplay();
			
			switch (displayData.UIType)
			{
				case UIType.html:
					return display.GetAddHtml(displayData);
				case UIType.snippet:
					return display.GetAddSnippet(displayData);
				case UIType.url:	
					return display.GetAddUrl(displayData);
				default :
					return "";
			}
		}

		public override string  GetViewUI(Jallavik.ASM.AssetConfig.AssetData asset, Jallavik.ASM.AssetConfig.DisplayViewMetaData displayViewData)
		{
			UnknownDisplay display = new UnknownDisplay();
			
			switch (displayViewData.UIType)
			{
				case UIType.html:
					return display.GetViewHtml(asset, displayViewData);
				case UIType.snippet:
					return display.GetViewSnippet(asset, displayViewData);
				case UIType.url:	
					return display.GetViewUrl(asset, displayViewData);
				default :
					return "";
			}		
		}

		/// <summary>
		/// Uses the same dispatch, with the revision added as the second argument of each
		/// UnknownDisplay call.
		/// </summary>
		public override string  GetViewUI(Jallavik.ASM.AssetConfig.AssetData asset, Jallavik.ASM.AssetConfig.AssetRevision revision, Jallavik.ASM.AssetConfig.DisplayViewMetaData displayViewData)
		{
			UnknownDisplay display = new UnknownDisplay();
			
			switch (displayViewData.UIType)
			{
				case UIType.html:
					return display.GetViewHtml(asset, revision, displayViewData);
				case UIType.snippet:
					return display.GetViewSnippet(asset, revision, displayViewData);
				case UIType.url:	
					return display.GetViewUrl(asset, revision, displayViewData);
				default :
					return "";
			}
		}
		
		/// <summary>
		/// Publishing goes through a new UnknownAsset, as Retrieve does, and returns whatever that
		/// object reports.
		/// </summary>
		public override bool HandlePublish(AssetData asset)
		{
			UnknownAsset assetObj = new UnknownAsset(asset);
			return assetObj.HandlePublish(asset);
		}

		/// <summary>
		/// A new UnknownInformation is created on each call, here and for the icon URL and the
		/// supported metadata.
		/// </summary>
		public override AddOnInfo GetInformation(string siteAddress)
		{
			UnknownInformation info = new UnknownInformation();
            return info.GetInformation(siteAddress);
		}
		
		public override string GetImageUrl(string extension, string siteAddress)
		{
			UnknownInformation info = new UnknownInformation();
            return info.GetImageUrl(extension, siteAddress);
		}
		
		public override PluginSearchMetaData[] GetMetaDataSupported()
		{
			UnknownInformation info = new UnknownInformation();
            return info.GetMetaDataSupported();
		}
	}
}
