namespace Jallavik.ASM.AssetConfig
{
    public class CopyMultipleResult : CreateMultipleResult
    {
        private string assetID;
        public CopyMultipleResult():base()
        {
            assetID = "";
        }

        public string AssetID
        {
            get { return assetID; }
            set { assetID = value; }
        }
    }
}
