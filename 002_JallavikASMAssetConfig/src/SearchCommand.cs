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
    }
}
