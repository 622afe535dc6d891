/*
 * Builds a full-text query string. The base SearchCommand supplies the start, a FREETEXT condition
 * is added for non-empty text, PropertySearch appends conditions for any metadata, and results
 * sort by Write, then Rank, both descending.
 */
using System;
using System.Xml.Serialization;
using Jallavik.ASM.AssetConfig.Utilities;

namespace Jallavik.ASM.AssetConfig
{
    public class FreeTextSearch : SearchCommand
    {
        public FreeTextSearch()
            : base()
        {
        }

        public override string GetCommand(string text, SearchMetaData[] metadata)
        {
            string temp = base.GetCommand(text, metadata);

            // Reads Length, so text must not be null. An empty string adds no FREETEXT clause.
            if (text.Length > 0)
            {
                // Single quotes are doubled, so O'Brien becomes FREETEXT('O''Brien').
                temp += string.Format(" AND FREETEXT('{0}')", text.Replace("'", "''"));
            }

            if (metadata != null && metadata.Length != 0)
            {
                PropertySearch propSearch = new PropertySearch();
                temp += propSearch.GetCommand(metadata);
            }

            temp += string.Format(" ORDER BY {0} {1}, {2} {3}", "Write", "DESC", "Rank", "DESC");
            return temp;
        }
    }
}
