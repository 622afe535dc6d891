/*
 * Adds a full-text condition to the base search command that matches every search word against all
 * indexed text or against DocTitle. It then appends the property filters and orders by Write and
 * by Rank, both descending.
 */
using System;
using System.Xml.Serialization;

namespace Jallavik.ASM.AssetConfig
{
    public class AllSearch : SearchCommand
    {
        public AllSearch()
        : base()
        {
		}
		
		public override string GetCommand(string text, SearchMetaData[] metadata)
		{
			string command = base.GetCommand(text,metadata);
			// text must not be null. An empty string skips the full-text clause.
			if (text.Length > 0)
			{
				string sFormat = " AND (CONTAINS('{0}') OR CONTAINS(DocTitle, '{0}'))";
				// Drops double quotes, splits on spaces and doubles single quotes. For example,
				// "red car" becomes CONTAINS('"red" AND "car"'); two spaces in a row make no
				// empty word.
				string[] words = SplitWords(text);
				int count = words.Length;
				for(int i = 0; i < count; i++)
				{
					string tnode = words[i].Replace("'", "''");
					words[i]  = string.Format("\"{0}\"", tnode);
					if(i < count - 1)
					{
						words[i] += " AND";
					}
				}
   
				command += String.Format(sFormat, string.Join(" ", words));
			}
			if (metadata != null && metadata.Length > 0)
			{
				PropertySearch prop = new PropertySearch();
				command += prop.GetCommand(metadata);
			}
			
			// order by
			command += String.Format(" ORDER BY {0} {1}, {2} {3}","Write","DESC","Rank","DESC");
			return command;
		}

    }
}
