/*
 * Describes the office-document plugin to its host: it registers eighteen file extensions with
 * their MIME types and icons, maps an extension to an icon address, and lists the metadata fields
 * a search can filter on. GetInformation and GetImageUrl both build icon addresses from the site
 * address plus an "images/" folder, and they give each extension the same icon. GetImageUrl keeps
 * its extension table in the static ImageTypeCache, so the table is built on first use and reused
 * afterwards. GetMetaDataSupported is independent of the other two and takes no input.
 */
using System;
using System.Collections;
using Jallavik.ASM.AssetConfig;
using Jallavik.ASM.PluginManager;

namespace Jallavik.ASM.OfficeDocuments
{
	/// <summary>
	/// Has no instance fields, so one instance can serve every call; the only shared state is the
	/// static extension table.
	/// </summary>
	public class OfficeInformation : Information
	{
		public OfficeInformation()
		{
		}

        /// <summary>
        /// Returns a new AddOnInfo whose MIME list holds one entry per extension, each pairing the
        /// MIME type with the icon URL for its product family. siteAddress is used exactly as
        /// given, so it needs its trailing separator: "site/" yields "site/images/ms-word.gif".
        /// </summary>
        public AddOnInfo GetInformation(string siteAddress)
        {
            string imagePath = siteAddress + "images/";
            Jallavik.ASM.AssetConfig.AddOnInfo info = new Jallavik.ASM.AssetConfig.AddOnInfo();
            info.PlugIn = "Documents";
            info.CommonName = "Office Documents";
            info.SiteAddress = siteAddress;

            // i++ puts each call in the next slot, so the order of these lines fixes slot
            // positions 0 to 17, and the list returned by GetListOfMimes must accept index 17;
            // adding an extension needs one more slot.
            int i = 0;
            // Word documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/msword", "doc", imagePath + "ms-word.gif");
            // dot repeats the Word MIME type and icon, so several slots can carry the same MIME
            // type under different extensions.
            info.GetListOfMimes()[i++] = AddMimeInformation("application/msword", "dot", imagePath + "ms-word.gif");

            // Excel documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-excel", "xla", imagePath + "ms-excel.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-excel", "xlc", imagePath + "ms-excel.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-excel", "xlm", imagePath + "ms-excel.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-excel", "xls", imagePath + "ms-excel.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-excel", "xlt", imagePath + "ms-excel.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-excel", "xlw", imagePath + "ms-excel.gif");

            // PowerPoint documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-powerpoint", "ppt", imagePath + "ms-powerpoint.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-powerpoint", "pot", imagePath + "ms-powerpoint.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-powerpoint", "pps", imagePath + "ms-powerpoint.gif");

            // Project documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-project", "mpp", imagePath + "ms-project.gif");

            // Access documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/x-msaccess", "mdb", imagePath + "ms-access.gif");

            // Publisher documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/x-mspublisher", "pub", imagePath + "ms-publisher.gif");

            // Visio Documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.visio", "vsd", imagePath + "ms-visio.gif");

            // Works documents
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-works", "wdb", imagePath + "ms-word.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-works", "wks", imagePath + "ms-word.gif");
            info.GetListOfMimes()[i++] = AddMimeInformation("application/vnd.ms-works", "wps", imagePath + "ms-word.gif");

			return info;
		}

		/// <summary>
		/// Returns the icon URL for a bare extension such as "doc", not ".doc". The lookup is
		/// case-sensitive, so "DOC", a null extension or any extension not in the table all yield
		/// just siteAddress + "images/", a folder path with no file name.
		/// </summary>
		public string GetImageUrl(string extension, string siteAddress)
		{
            // The table lives in a static field, so the first call from any instance fills it and
            // later calls go straight to the lookup.
            if (ImageTypeCache.Indexes == null)
            {
                // A capacity of 30 with a 0.5 load factor keeps the table sparse for the 18 keys
                // added below.
                Hashtable t = new Hashtable(30, 0.5f);
                // These numbers only pick a case in the switch further down and are not the slot
                // positions GetInformation uses; for example, mdb is slot 12 there but index 14
                // here.
                t.Add("doc", 0);
                t.Add("dot", 1);
                t.Add("xla", 2);
                t.Add("xlc", 3);
                t.Add("xlm", 4);
                t.Add("xls", 5);
                t.Add("xlt", 6);
                t.Add("xlw", 7);
                t.Add("ppt", 8);
                t.Add("pot", 9);
                t.Add("pps", 10);
                t.Add("mpp", 11);
                t.Add("pub", 12);
                t.Add("vsd", 13);
                t.Add("mdb", 14);
                // The Works extensions share 0 with doc, so they fall into the Word case.
                t.Add("wdb", 0);
                t.Add("wks", 0);
                t.Add("wps", 0);
                ImageTypeCache.Indexes = t;
            }

            string imagePath = siteAddress + "images/";

            if (extension != null)
            {
                // The values are stored boxed, so a missing key returns null rather than throwing,
                // and a found value must be unboxed to int before the switch.
                object index = ImageTypeCache.Indexes[extension];
                if (index != null)
                {
                    // Every value placed in the table (0 through 14) has a case here, so a found
                    // extension always gets a file name appended; for example, "xlt" maps to 6 and
                    // adds ms-excel.gif.
                    switch ((int)index)
                    {
                        case 0:
                        case 1:
                            imagePath += "ms-word.gif";
                            break;
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            imagePath += "ms-excel.gif";
                            break;
                        case 8:
                        case 9:
                        case 10:
                            imagePath += "ms-powerpoint.gif";
                            break;
                        case 11:
                            imagePath += "ms-project.gif";
                            break;
                        case 12:
                            imagePath += "ms-publisher.gif";
                            break;
                        case 13:
                            imagePath += "ms-visio.gif";
                            break;
                        case 14:
                            imagePath += "ms-access.gif";
                            break;
                    }
                }
            }

            return imagePath;
		}

        /// <summary>
        /// Returns 22 descriptors naming the metadata fields a search can filter on, each with its
        /// value type. Every DateTime, int and long field is marked as supporting ranges, and every
        /// string field is not.
        /// </summary>
        public PluginSearchMetaData[] GetMetaDataSupported()
        {
            ArrayList list = new ArrayList();

            // Each field gets a fresh object; reusing one instance would add the same reference
            // repeatedly, and every entry would end up with the last field's values.
            PluginSearchMetaData pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "access";
            pluginSearchData.MetaDataValueType = "DateTime";
            pluginSearchData.SupportsRange = true;
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "create";
            pluginSearchData.MetaDataValueType = "DateTime";
            pluginSearchData.SupportsRange = true;
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docAppName";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docAuthor";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docComments";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docCompany";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            // The value type differs among the counts: docHiddenCount and docRevNumber are int,
            // while the other counts and size are long.
            pluginSearchData.MetaDataName = "docHiddenCount";       // count
            pluginSearchData.SupportsRange = true;
            pluginSearchData.MetaDataValueType = "int";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docKeyWords";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docLastAuthor";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docManager";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docNoteCount";         // count
            pluginSearchData.SupportsRange = true;
            pluginSearchData.MetaDataValueType = "long";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docPageCount";         // count
            pluginSearchData.SupportsRange = true;
            pluginSearchData.MetaDataValueType = "long";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docPartTitles";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docParaCount";         // count
            pluginSearchData.SupportsRange = true;
            pluginSearchData.MetaDataValueType = "long";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docRevNumber";
            pluginSearchData.SupportsRange = true;
            pluginSearchData.MetaDataValueType = "int";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docSlideCount";        // count
            pluginSearchData.SupportsRange = true;
            pluginSearchData.MetaDataValueType = "long";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docSubject";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docTemplate";
            pluginSearchData.SupportsRange = false;
            pluginSearchData.MetaDataValueType = "string";
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docTitle";
            pluginSearchData.MetaDataValueType = "string";
            pluginSearchData.SupportsRange = false;
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "docWordCount";         // count
            pluginSearchData.MetaDataValueType = "long";
            pluginSearchData.SupportsRange = true;
            list.Add(pluginSearchData);

            pluginSearchData = new PluginSearchMetaData();
            pluginSearchData.MetaDataName = "size";
            pluginSearchData.SupportsRange = true;
            pluginSearchData.MetaDataValueType = "long";
            list.Add(pluginSearchData);

            PluginSearchMetaData write = new PluginSearchMetaData();
            write.MetaDataName = "write";
            write.SupportsRange = true;
            write.MetaDataValueType = "DateTime";
            list.Add(write);

            // Copies the untyped ArrayList into a typed array in insertion order, so the result
            // starts with access and ends with write. The casts cannot fail because only
            // PluginSearchMetaData objects were added.
            PluginSearchMetaData[] metaData = new PluginSearchMetaData[list.Count];
            for (int idx = 0; idx < list.Count; ++idx)
            {
                metaData[idx] = (PluginSearchMetaData)list[idx];
            }

            return metaData;
        }
    }
}
