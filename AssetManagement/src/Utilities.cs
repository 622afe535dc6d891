/*
 * Validates asset inputs, loads an asset record by ID and can overlay one of its revisions, and
 * reads and writes the application's configuration section. Failed checks and failed lookups go
 * through ArgsError, which logs the argument name with the exception and then throws it, so a
 * caller gets an exception rather than a return value. The label and version lookups load the
 * current asset through a ConfigManager built from the asset ID. They then fetch a revision from
 * the asset's storage only when the wanted value differs, while the state lookup always fetches
 * one, and CopyRevision writes the revision's fields onto the asset. Configuration goes through
 * the shared DocumentManagement.Instance: GetConfiguration flattens it into two parallel arrays,
 * and WriteConfiguration changes one entry and saves the whole section.
 */
using System;
using Jallavik.ASM.PluginManager;
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.ConfigurationManagement;
using log4net;
namespace AssetManagement
{
	/// <summary>
	/// Utilities.
	/// </summary>
	
	public class Utilities
	{
		/// <summary>
		/// Shared by every static member; ArgsError writes its errors to this logger before
		/// throwing.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Utilities));
		public Utilities()
		{
			log.Debug("Utilities default constructor");
		}

		/// <summary>
		/// Only null fails here; an empty string passes.
		/// </summary>
		public static void CheckStringNotNull(string args, string argName)
		{

			if(null == args)
				ArgsError( argName, new ArgumentException(argName + " cannot be null") );
		}

		/// <summary>
		/// Both null and "" fail, with the same "cannot be null" message; a whitespace string such
		/// as " " passes.
		/// </summary>
		public static void CheckStringNotNullEmpty(string args, string argName)
		{

			if(null == args || "" == args)
				ArgsError( argName, new ArgumentException(argName + " cannot be null") );
		}
	
		/// <summary>
		/// Zero passes; -1 throws.
		/// </summary>
		public static void CheckIntNonNegative(int args, string argName)
		{
			if(0 > args)
				ArgsError( argName, new ArgumentException(argName + " cannot be negative") );    
		}

		/// <summary>
		/// amData itself must be non-null, since its properties are read directly. The three fields
		/// are checked before ServerExists, so an empty ClientID fails before any server lookup is
		/// made.
		/// </summary>
		public static void CheckAssetManagementData (AssetMetaData amData)
		{
			CheckStringNotNullEmpty(amData.AssetID,"Asset Identification");
			CheckStringNotNullEmpty(amData.ClientID,"Asset ClientID");
			CheckStringNotNullEmpty(amData.AssetName,"Asset Name");
			ServerExists(amData.ClientID);
		}

		/// <summary>
		/// The listed values fall through to break. Any other value, such as an integer cast to the
		/// enum that names no member, reaches default and throws.
		/// </summary>
		public static void CheckAssetStatus (enAssetStatus state)
		{
			switch (state)
			{
					case enAssetStatus.None:
					case enAssetStatus.CheckedIn:
					case enAssetStatus.CheckedOut:
					case enAssetStatus.Published:
					case enAssetStatus.Deleted:
					case enAssetStatus.Pending:
					case enAssetStatus.Saved: 
					case enAssetStatus.InProgress:                              
						break;
					default:
						ArgsError( state.ToString(), new ArgumentException("Asset status can only be set to None,CheckedIn,CheckedOut,Published,Deleted,Pending,Saved or Staged") );
						break;
			}
		}
		
		public static void CheckSearchMetaData (SearchRequestData smData)
		{
			CheckStringNotNullEmpty(smData.AssetType,"AssetType");
		}

		/// <summary>
		/// ArgsError always throws, so the return is reached only with non-null data.
		/// </summary>
		public static AssetData AssetDataFromID(string assetID)
		{			
			ConfigManager config = new ConfigManager(assetID);
			AssetData data = config.GetAsset();
			
			if(null == data)
				ArgsError( assetID, new Exception("Asset requested doesn't exist in the system" ));

			return data;
		}
		
        
        /// <summary>
        /// If the stored label equals the requested one, the current asset is returned unchanged.
        /// Otherwise the revision with that label is found in the asset's storage. The comparison
        /// uses string !=, which is ordinal and case-sensitive.
        /// </summary>
        public static AssetData AssetDataForLabel(string assetID, string label)
		{
			ConfigManager config = new ConfigManager(assetID);
			AssetData data = config.GetAsset();
			
          if (null == data)
                ArgsError(assetID, new Exception("Asset requested doesn't exist in the system"));

            if (data.Label != label)
            {
                AssetRevision rev = ConfigManager.GetAssetRevForLabel(label, data.Storage);

                if (null == rev)
                    ArgsError(label, new Exception("Requested asset label doesn't exist in the system"));

                // Overwrites the loaded asset's name, status, date, label and version with the
                // revision's values.
                CopyRevision(ref data, rev);
            }
			return data;
		}
        
		/// <summary>
		/// Same pattern as AssetDataForLabel, but the version string is passed to
		/// GetAssetRevForHandle to find the revision.
		/// </summary>
		public static AssetData AssetDataForVersion(string assetID, string version)
		{
			ConfigManager config = new ConfigManager(assetID);			
			AssetData data = config.GetAsset();
			
          if (null == data)
                ArgsError(assetID, new Exception("Asset requested doesn't exist in the system"));

            if (data.Version != version)
            {
                AssetRevision rev = ConfigManager.GetAssetRevForHandle(version, data.Storage);

            if (null == rev)
                ArgsError(version, new Exception("Requested asset version doesn't exist in the system"));

            CopyRevision(ref data, rev);
        }
			return data;
		}

		/// <summary>
		/// Unlike the label and version lookups, the revision is fetched even when the asset is
		/// already in the requested state.
		/// </summary>
		public static AssetData AssetDataForState(string assetID, enAssetRevisionStatus state)
		{
			ConfigManager config = new ConfigManager(assetID);
			AssetData data = config.GetAsset();
			
          if (null == data)
                ArgsError(assetID, new Exception("Asset requested doesn't exist in the system"));

            AssetRevision rev = ConfigManager.GetAssetRevForStatus(state, data.Storage);

            if (null == rev)
            {
                ArgsError(state.ToString(), new Exception("Requested asset version doesn't exist in the system"));
                return null;
            }

            CopyRevision(ref data, rev);
			
			return data;
		}

		/// <summary>
		/// Name takes the revision handle. A revision status not listed in the switch leaves
		/// AssetStatus as loaded, and SavedToQueue maps to Saved.
		/// </summary>
		private static void CopyRevision(ref AssetData data, AssetRevision rev)
		{
			data.Name = rev.Handle;

            switch (rev.Status)
            {
                case enAssetRevisionStatus.CheckedOut:
                    data.AssetStatus = enAssetStatus.CheckedOut;
                    break;
                case enAssetRevisionStatus.SavedToQueue:
                    data.AssetStatus = enAssetStatus.Saved;
                    break;
                case enAssetRevisionStatus.CheckedIn:
                    data.AssetStatus = enAssetStatus.CheckedIn;
                    break;
                case enAssetRevisionStatus.Published:
                    data.AssetStatus = enAssetStatus.Published;
                    break;
                case enAssetRevisionStatus.Pending:
                    data.AssetStatus = enAssetStatus.Pending;
                    break;
                case enAssetRevisionStatus.Deleted:
                    data.AssetStatus = enAssetStatus.Deleted;
                    break;
            }

            data.Date = rev.DateModified;
            data.Label = rev.Label;
            data.Version = rev.Version;
		}

		public static void ReadConfiguration()
		{
			// A null result throws below; a result of another type throws InvalidCastException at
			// this cast.
			DocumentManagement docConfigData = (DocumentManagement)(ConfigurationManager.Read("AssetManagementConfigSection"));

			if(null == docConfigData)
				throw new Exception("Initialization exception make sure AssetManagement.Config is at web application root");
		}

		/// <summary>
		/// Both ref arrays are replaced with new 12-element arrays that line up by index, so
		/// configType[i] names the value in configData[i].
		/// </summary>
		public static void GetConfiguration(ref enConfigData []configType, ref string []configData)
		{
			configType = new enConfigData[12];
			configData = new string[12];

			configType[0] = enConfigData.AppPath;
			configData[0] = DocumentManagement.Instance.ApplicationPath;
			configType[1] = enConfigData.App;
			configData[1] = DocumentManagement.Instance.Application;
			configType[2] = enConfigData.StorageLoc;
			configData[2] = DocumentManagement.Instance.StorageLocation;
			configType[3] = enConfigData.AppPhysicalPath;
			configData[3] = DocumentManagement.Instance.ApplicationPath;
			configType[4] = enConfigData.WebShare;
			configData[4] = DocumentManagement.Instance.WebShare;
			configType[5] = enConfigData.SearchCatalog;
			configData[5] = DocumentManagement.Instance.SearchCatalog;
			configType[6] = enConfigData.CatalogLoc;
			configData[6] = DocumentManagement.Instance.CatalogLocation;
			configType[7] = enConfigData.PublishStorageLoc;
			configData[7] = DocumentManagement.Instance.PublishStorageLoc;
			configType[8] = enConfigData.PublishStorageName;
			configData[8] = DocumentManagement.Instance.PublishStorageName;
			configType[9] = enConfigData.DomainName;
			configData[9] = DocumentManagement.Instance.DomainName;
			configType[10] = enConfigData.FileTypes;
			configData[10] = DocumentManagement.Instance.FileTypes;
			configType[11] = enConfigData.License;
			// Joins licence entries with a ';' after each; for ["A","B"] the result is "A;B;". The
			// string starts as null, so an empty list leaves configData[11] null, while += treats
			// null as empty for the first entry.
			for ( int i = 0; i < DocumentManagement.Instance.LicenseList.Count; i++)
			{
				configData[11] += DocumentManagement.Instance.LicenseList[i] + ";";
			}			
		}

		/// <summary>
		/// Sets one field on the shared instance, then saves the whole instance.
		/// </summary>
		public static void WriteConfiguration(enConfigData configData, string configParam)
		{

			switch ( configData )
			{

			case enConfigData.AppPath:
				DocumentManagement.Instance.ApplicationPath = configParam;
				break;
			case enConfigData.App:
				DocumentManagement.Instance.Application = configParam;
				break;
			case enConfigData.StorageLoc:
				DocumentManagement.Instance.StorageLocation = configParam;
				break;
			case enConfigData.AppPhysicalPath:
				DocumentManagement.Instance.ApplicationPath = configParam;
				break;
			case enConfigData.WebShare:
				DocumentManagement.Instance.WebShare = configParam;
				break;
			case enConfigData.SearchCatalog:
				DocumentManagement.Instance.SearchCatalog = configParam;
				break;
			case enConfigData.CatalogLoc:
				DocumentManagement.Instance.CatalogLocation = configParam;
				break;
			case enConfigData.PublishStorageLoc:
				DocumentManagement.Instance.PublishStorageLoc = configParam;
				break;
			case enConfigData.PublishStorageName:
				DocumentManagement.Instance.PublishStorageName = configParam;
				break;
			case enConfigData.DomainName:
				DocumentManagement.Instance.DomainName = configParam;
				break;
			case enConfigData.FileTypes:
				DocumentManagement.Instance.FileTypes = configParam;
				break;
			case enConfigData.License:
				// Split keeps empty pieces, so "A;B;" gives three entries: A, B and an empty
				// string.
				string []tmpLic = configParam.Split(';');
				// Clears first, so the list is replaced rather than appended to.
				DocumentManagement.Instance.LicenseList.Clear();
				for ( int i = 0; i < tmpLic.Length; i++)
				{
					DocumentManagement.Instance.LicenseList.Add(tmpLic[i]);
				}
				break;
			}
			// Runs after every case, including values that match none, so the section is written
			// back even when nothing changed.
			ConfigurationManager.Write("AssetManagementConfigSection", DocumentManagement.Instance);
		}		
	
		/// <summary>
		/// Logs, then throws the same exception object that was passed in; control never returns to
		/// the caller.
		/// </summary>
		private static void ArgsError(string argName, Exception ex)
		{
			log.Error(argName,ex);
			throw(ex);
		}

		private static void ServerExists(string clientID)
		{
			// Uses the parameterless constructor, unlike the asset lookups, which pass an asset
			// ID.
			ConfigManager config = new ConfigManager();

			if(!config.ServerExists(clientID))
				throw new Exception("AssetManagement exception make sure server exists in the system before attempting to add new assets for the server");
		}
	}
}
