/*
 * Defines the contract a payment plugin implements to recalculate an item's prices, along with the
 * input and output carriers passed across it and a sample plugin. The caller fills a
 * PluginInputParams with list and discounted prices, the VAT rate, the currency and a table of
 * action parameters, then calls ReCalcPrices through the interface. The plugin returns a new
 * PluginOutput holding the prices to use. The sample changes them only when a coupon parameter is
 * present.
 */
namespace Quaretix.InShop.Modules.InshopPaymentPluginInterface
{
    /// <summary>
    /// 插件输入参数类
    /// </summary>
    public class PluginInputParams
    {
        /// <summary>
        /// 产品目录号
        /// </summary>
        private string _CatalogueNumber;
        public string CatalogueNumber
        {
            get { return this._CatalogueNumber; }
            set { this._CatalogueNumber = value; }
        }

        /// <summary>
        /// 商品原价
        /// </summary>
        private double _FullPrice;
        public double FullPrice
        {
            get { return this._FullPrice; }
            set { this._FullPrice = value; }
        }

        /// <summary>
        /// 商品含税原价
        /// </summary>
        private double _FullPriceWithVat;
        public double FullPriceWithVat
        {
            get { return this._FullPriceWithVat; }
            set { this._FullPriceWithVat = value; }
        }

        /// <summary>
        /// 应用路径
        /// </summary>
        private string _AppPath;
        public string AppPath
        {
            get { return this._AppPath; }
            set { this._AppPath = value; }
        }

        /// <summary>
        /// 增值税率
        /// </summary>
        private double _VatRate;
        /// <summary>
        /// VAT rate as a percentage: the sample multiplies it by 0.01, so 20 means 20%.
        /// </summary>
        public double VatRate
        {
            get { return this._VatRate; }
            set { this._VatRate = value; }
        }

        /// <summary>
        /// 商品折扣价
        /// </summary>
        private double _Price;
        public double Price
        {
            get { return this._Price; }
            set { this._Price = value; }
        }

        /// <summary>
        /// 商品含税折扣价
        /// </summary>
        private double _PriceWithVat;
        public double PriceWithVat
        {
            get { return this._PriceWithVat; }
            set { this._PriceWithVat = value; }
        }

        /// <summary>
        /// 货币代码
        /// </summary>
        private string _CurrencyCode;
        public string CurrencyCode
        {
            get { return this._CurrencyCode; }
            set { this._CurrencyCode = value; }
        }

        /// <summary>
        /// 输入参数集合
        /// </summary>
        private System.Collections.Hashtable _InputActionParams;
        /// <summary>
        /// Keyed by parameter name. The sample reads "orderparam_kupon" from here and calls
        /// ContainsKey without a null check, so callers must set this table before calling
        /// ReCalcPrices.
        /// </summary>
        public System.Collections.Hashtable InputActionParams
        {
            get { return this._InputActionParams; }
            set { this._InputActionParams = value; }
        }
    }

    /// <summary>
    /// 插件输出参数类
    /// </summary>
    public class PluginOutput
    {
        /// <summary>
        /// Discounted price without VAT that the caller should use after recalculation.
        /// </summary>
        private double _Price;
        public double Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// 商品含税折扣价
        /// </summary>
        private double _PriceWithVat;
        public double PriceWithVat
        {
            get { return this._PriceWithVat; }
            set { this._PriceWithVat = value; }
        }

        /// <summary>
        /// 是否修改
        /// </summary>
        private bool _IsModified;
        public bool IsModified
        {
            get { return this._IsModified; }
            set { this._IsModified = value; }
        }

        /// <summary>
        /// 其他输出参数
        /// </summary>
        private System.Collections.Hashtable _OtherParams;
        public System.Collections.Hashtable OtherParams
        {
            get { return this._OtherParams; }
            set { this._OtherParams = value; }
        }

        /// <summary>
        /// 废弃参数
        /// </summary>
        private System.Collections.Hashtable _ObsoleteParams;
        public System.Collections.Hashtable ObsoleteParams
        {
            get { return this._ObsoleteParams; }
            set { this._ObsoleteParams = value; }
        }

        /// <summary>
        /// 使用过的参数
        /// </summary>
        private System.Collections.Hashtable _UsedParams;
        public System.Collections.Hashtable UsedParams
        {
            get { return this._UsedParams; }
            set { this._UsedParams = value; }
        }
    }
    
    
     
     /// <summary>
     /// Sample plugin that swaps in a fixed price whenever a non-empty coupon value is supplied.
     /// </summary>
     public class PayPluginExample:IInshopPaymentPluginInterface
    {
        #region IInshopPaymentPluginInterface 成员

        /// <summary>
        /// Implemented explicitly, so it can only be reached through an
        /// IInshopPaymentPluginInterface reference, not through a PayPluginExample variable.
        /// </summary>
        PluginOutput IInshopPaymentPluginInterface.ReCalcPrices(int CalculationLevel, PluginInputParams InputParams)
        {
            PluginOutput outparams = new PluginOutput();
            // Starts from the incoming discounted prices, so the output repeats them unchanged
            // when no coupon applies.
            outparams.Price = InputParams.Price;
            outparams.PriceWithVat = InputParams.PriceWithVat;
            
            if (InputParams.InputActionParams.ContainsKey("orderparam_kupon"))
            {
                // A null entry is treated like an empty string, so a present key with a null value
                // still counts as no coupon.
                var inputKupon = InputParams.InputActionParams["orderparam_kupon"] == null ? string.Empty : InputParams.InputActionParams["orderparam_kupon"].ToString();
                // Any non-empty text qualifies, including whitespace; the coupon's content is not
                // checked.
                if (inputKupon != string.Empty  )
                {
                    outparams.Price = 5000;
                    // Gross price comes from the fixed net price and the percentage rate, e.g.
                    // VatRate 20 gives 5000 * (1 + 0.2) = 6000.
                    outparams.PriceWithVat = outparams.Price * (1 + 0.01 * InputParams.VatRate);
                }
            }

            // OtherParams, ObsoleteParams and UsedParams are returned as null and IsModified as
            // false, since none of them is set here.
            return outparams;
        }
        #endregion
    }

    /// <summary>
    /// 支付插件接口定义
    /// </summary>
    public interface IInshopPaymentPluginInterface
    {
        /// <summary>
        /// 重算价格
        /// </summary>
        /// <param name="CalculationLevel">计算级别</param>
        /// <param name="InputParams">输入参数</param>
        /// <returns>输出参数</returns>
        PluginOutput ReCalcPrices(int CalculationLevel, PluginInputParams InputParams);
    }
}
