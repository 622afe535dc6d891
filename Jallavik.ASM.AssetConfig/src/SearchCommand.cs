/*
 * Returns query text selecting Path, DocTitle, Size, Write, Rank and FileName from SCOPE(),
 * excluding rows whose Path contains ".xml".
 */
namespace Jallavik.ASM.AssetConfig
{
    public class SearchCommand
    {
        public SearchCommand()
        { 
       
        }
        public virtual string GetCommand(string text, SearchMetaData[] metadata)
        {
            return (string.Format(@"
					SELECT  Path, DocTitle,Size,Write,Rank,FileName
					FROM SCOPE()
					WHERE (NOT CONTAINS(Path, '"".xml""'))"));
        }

        /// <summary>
        /// The search words: the text without double quotes, split on spaces, with no empty word
        /// for doubled, leading or trailing spaces.
        /// </summary>
        protected static string[] SplitWords(string text)
        {
            return text.Replace("\"", "").Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
