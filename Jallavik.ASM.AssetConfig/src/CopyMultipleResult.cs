/*
 * Holds the result of copying one asset in a batch, reusing the base's fields.
 */
namespace Jallavik.ASM.AssetConfig
{
    public class CopyMultipleResult : CreateMultipleResult
    {
        public CopyMultipleResult():base()
        {
        }

        /// <summary>
        /// Hides the base AssetID but reads and writes the same inherited field, so both stay in
        /// step.
        /// </summary>
        public string AssetID
        {
            get { return _assetid; }
            set { _assetid = value; }
        }
    }
}
