using System;

namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// Creates the SQL statement to perform ANY on the passed in words, plus the required metadata
	/// </summary>
	public class AnySearch : SearchCommand
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AnySearch ()
		{
		}

		/// <summary>
		/// Build the SQL to search with keywords and selected metadata fields
		/// </summary>
		/// <param name="text">Space delimited list of keywords</param>
		/// <param name="metadata">Array of metadata fields and values</param>
		/// <returns>SQL statement to get results specified</returns>
		public override string GetCommand(string text, SearchMetaData[] metadata) 
		{
			string strReturn = base.GetCommand(text, metadata);

			if (text.Length > 0) 
			{
				string [] arr;
				int arrCount;
				string strFormat;


				strFormat = " AND (CONTAINS('{0}') OR CONTAINS(DocTitle, '{0}'))";
				arr = SplitWords(text);

				arrCount = arr.Length;
				for (int i = 0; i < arrCount; i++) {
					string strTemp;
				    
					strTemp = arr[i].Replace("'", "''").Replace("\"", "");

					arr[i] = String.Format("\"{0}\"", strTemp);
					if (i < arrCount - 1) 
					{
						arr[i] += " OR";
					}
				}
				strReturn += String.Format(strFormat, String.Join(" ", arr));
			}

			if ((metadata != null) && (metadata.Length > 0))
			{
				PropertySearch search = new PropertySearch();
				strReturn += search.GetCommand(metadata);
			}
			strReturn += String.Format(" ORDER BY {0} {1}, {2} {3}", "Write", "DESC", "Rank", "DESC");
			return strReturn;
		}
	}
}
