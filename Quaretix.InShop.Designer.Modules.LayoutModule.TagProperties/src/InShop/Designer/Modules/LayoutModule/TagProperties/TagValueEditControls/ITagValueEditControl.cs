using TagProperty = Quaretix.InShop.LayoutModule.TagProperties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Editor hodnoty jedne vlastnosti tagu, ktery dialog TagValueEdit vybira podle typu vlastnosti.
    /// Dialog nastavi TagProperty, pak TagValue (nebo SetDefault) a po OK cte TagValue a IsDefault.
    /// </summary>
    public interface ITagValueEditControl
    {
        TagProperty TagProperty { get; set; }

        object TagValue { get; set; }

        /// <summary>
        /// Plati vychozi hodnota vlastnosti (nastavena SetDefault a od te doby nezmenena)?
        /// </summary>
        bool IsDefault { get; }

        void SetDefault();
    }
}
