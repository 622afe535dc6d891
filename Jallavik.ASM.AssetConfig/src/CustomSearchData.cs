/*
 * Declares an internal search data type whose only member is a parameterless constructor.
 */
namespace Jallavik.ASM.AssetConfig
{
    internal class CustomSearchData
    {
        public CustomSearchData()
        {
        }
    }
}
