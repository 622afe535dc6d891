/*
 * Holds one metadata entry as a name and value pair of strings, the element type that
 * MetaDataGroup.Convert reads back out.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.Xml.Serialization;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// This class defines the file meta data class
	/// </summary>
    public class FileMetaData
	{
        /// <summary>
        /// Both backing fields start as empty strings, so a fresh entry never returns null; only an
        /// explicit null passed to a setter makes either property null.
        /// </summary>
        private string _metaType = "";
        private string _metaValue = "";

        /// <summary>        
        /// Default ctor for the file meta data class  
        /// </summary>
        public FileMetaData()
        {
        }

        /// <summary>
        /// Get and set metadata name
        /// </summary>
        public string Name
        {
            get
            {
                return _metaType;
            }
            set
            {
                _metaType = value;
            }
        }
        /// <summary>
        /// Get and set metadata value
        /// </summary>
        public string Value
        {
            get
            {
                return _metaValue;
            }
            set
            {
                _metaValue = value;
            }
        }
	}
}
