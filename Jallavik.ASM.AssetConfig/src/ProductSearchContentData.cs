/*
 * Extends a content search record with product details: type, SKU, dimensions and weight with
 * their measure codes, stock and order counts, an image and pricing.
 */
namespace Jallavik.ASM.AssetConfig
{
    public class ProductSearchContentData : SearchContentData
    {
        public int ProductType { get; set; }

        public string SkuNumber { get; set; }

        public int SizeMeasure { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        public double Length { get; set; }

        public double Weight { get; set; }

        public int WeightMeasure { get; set; }

        public int UnitsInStock { get; set; }

        public int UnitsOnOrder { get; set; }

        public int ReorderLevel { get; set; }

        public long Purchased { get; set; }

        public string Image { get; set; }

        #region "Pricing Properties
        /// <summary>
        /// These auto-properties start at 0 or null, while the base constructor still sets the
        /// inherited content defaults.
        /// </summary>
        public int CurrencyId { get; set; }
        public double ListPrice { get; set; }

        public double SalePrice { get; set; }

        public int Buyable { get; set; }
        #endregion
    }
}
