/*
 * Builds a query in which every typed word must be absent. It starts from the base SearchCommand
 * query, appends one NOT CONTAINS clause per word joined by AND, adds any PropertySearch
 * conditions for the metadata, and finally orders by Write and then Rank, both descending.
 */
using System;

namespace Jallavik.ASM.AssetConfig
{
    /// <summary>
    /// Command used while searching with a NOT only. e.g. 'NOT dog' or 'NOT (metadata: zele)'.
    /// </summary>
    public class WithoutSearch : SearchCommand
    {
        /// <summary>
        /// text must not be null, since its Length is read. metadata may be null or empty, in which
        /// case the property clause is skipped.
        /// </summary>
        public override string GetCommand(string text, SearchMetaData[] metadata)
        {
            // Free Text String
            string Query = base.GetCommand(text, metadata);

            // Search Words
            if (text.Length > 0)
            {
                string andCommand = " AND {0}";
                string[] textSplit = SplitWords(text);
                int lastIndex = textSplit.Length;
                for (int i = 0; i < lastIndex; i++)
                {
                    string word = QuoteTerm(textSplit[i]);
                    // If SplitWords yields dog and cat, the query gains AND  NOT CONTAINS("dog")
                    // AND  NOT CONTAINS("cat").
                    textSplit[i] = string.Format(@" NOT CONTAINS(""{0}"")", word);
                    if (i < (lastIndex - 1))
                    {
                        textSplit[i] += " AND";
                    }
                }
                Query += string.Format(andCommand, string.Join(" ", textSplit));
            }

            // Meta Search Properties
            if ((metadata != null) && (metadata.Length > 0))
            {
                PropertySearch search = new PropertySearch();
                Query += search.GetCommand(metadata);
            }

            // Display Order Clause
            Query += string.Format(" ORDER BY {0} {1}, {2} {3}", "Write", "DESC", "Rank", "DESC");
            return Query;
        }

        private static string QuoteTerm(string word)
        {
            // Strips double quotes so that a word cannot close the quoted literal it is placed in.
            return word.Replace("\"", string.Empty);
        }
    }
}
