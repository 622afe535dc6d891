using System;

namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// AddOnInfo contains the general information about an AddOn
	/// </summary>
	public class AddOnInfo {
		private string plugin;
		private string siteAddress;
		private string commonName;
		private AddOnMimeList mimeTypes;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public AddOnInfo()
		{
			plugin = "";
			siteAddress = "";
			mimeTypes = new AddOnMimeList();
		}

		/// <summary>
		/// Gets/Sets the plugin string
		/// </summary>
		public string PlugIn
		{
			get {
				return plugin;
			}
			set {
				plugin = value;
			}
		}

		/// <summary>
		/// Gets/Sets the site address
		/// </summary>
		public string SiteAddress {
			get {
				return siteAddress;
			}
			set {
				siteAddress = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Common Name
		/// </summary>
		public string CommonName {
			get {
				return commonName;
			}
			set {
				commonName = value;
			}
		}
		/// <summary>
		/// Gets/Sets the Mime Types
		/// </summary>
		public AddOnMime[] AddOnMimeList {
			get {
				return mimeTypes.Convert;
			}
			set {
				mimeTypes.Convert = value;
			}
		}
		/// <summary>
		/// Gets the list of the AddOn's supported mime types
		/// </summary>
		/// <returns>The list of the AddOn's supported mime types</returns>
		public AddOnMimeList GetListOfMimes () {
			return mimeTypes;
		}
	}
}
