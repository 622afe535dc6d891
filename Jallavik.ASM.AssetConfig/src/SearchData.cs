/*
 * Represents one search hit as a size, an ID string and a rank, with XmlType placing it in the
 * "urn:jallavik.assetconfig" namespace when XmlSerializer serializes it.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.Xml.Serialization;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Jallavik.ASM.AssetConfig
{
   /// <summary>
   /// This structure defines the search content data
   /// </summary>
   [XmlType(Namespace = "urn:jallavik.assetconfig")]
   public class SearchData
   {
      private long _size;
      private string _id;
	  private long _rank;

      /// <summary>
      /// Default constructor for the search content data
      /// </summary>
      public SearchData()
      {
         // A new hit has Size 0, an empty ID rather than null, and Rank -1, so -1 is the rank an
         // unassigned hit reports.
         _size = 0;
         _id = "";
	     _rank = -1;
      }

      /// <summary>
      /// This property gets or sets the size of the search content data
      /// </summary>
      public long Size
      {
         // File size
         get 
         {
            return (_size);
         }
         set 
         {
            _size = value;
         }
      }

      /// <summary>
      /// This property gets or sets the identifier for the search content data
      /// </summary>
      public string ID
      {
         get 
         {
            return (_id);
         }
         set 
         {
            _id = value;
         }
      }

      /// <summary>
      /// This property gets or sets the rank for the search content data
      /// </summary>
      public long Rank
      {
         get 
         {
            return (_rank);
         }
         set 
         {
            _rank = value;
         }
      }

      public override string ToString()
      {
         // Reports only the size, so a hit with Size 2048 prints "Size = 2048" whatever its ID or
         // rank.
         return("Size = " + _size);
      }
   }
}
