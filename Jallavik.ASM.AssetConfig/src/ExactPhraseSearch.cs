/*
 * Builds a query string for an exact-phrase search: the base command is extended with a CONTAINS
 * filter over the content and DocTitle, then any metadata property conditions, then a fixed sort
 * by Write and Rank, both descending.
 */
using System;

namespace Jallavik.ASM.AssetConfig
{
    public class ExactPhraseSearch : SearchCommand
    {
        public ExactPhraseSearch() : base() { }
        #region SearchCommand Members

        public override string GetCommand(string text, SearchMetaData[] metadata)
        {
            string result = base.GetCommand(text, metadata);
            if (text.Length > 0)
            {
                string scopePhrase = " AND (CONTAINS('{0}') OR CONTAINS(DocTitle, '{0}'))";
                // Splitting on single spaces keeps empty entries, so repeated spaces survive the
                // Join unchanged.
                string[] words = text.Split(' ');
                for (int i = 0, length = words.Length; i < length; i++)
                {
                    // Removes double quotes so the phrase delimiters added below stay intact, and
                    // doubles single quotes to escape them inside the '{0}' literal, so it's
                    // becomes it''s.
                    string word = words[i].Replace("\"", "").Replace("'", "''");
                    words[i] = word;
                }
                // Quotation marks are used to change the SCOPE into a PHRASE
                result += string.Format(scopePhrase, "\"" + string.Join(" ", words) + "\"");
            }
            // Null or empty metadata adds no property conditions.
            if ((metadata != null) && metadata.Length > 0)
            {
                PropertySearch propertySearch = new PropertySearch();
                result += propertySearch.GetCommand(metadata);
            }
            // The sort is appended even when text and metadata are both empty.
            result += string.Format(" ORDER BY {0} {1}, {2} {3}", "Write", "DESC", "Rank", "DESC");
            return result;
        }

        #endregion
    }
}
