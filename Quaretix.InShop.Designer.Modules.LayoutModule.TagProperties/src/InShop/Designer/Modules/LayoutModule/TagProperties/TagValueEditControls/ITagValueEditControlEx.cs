using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Editor, jehoz mozne hodnoty a texty zavisi na sade sablon (vychozi hodnoty pro sablony).
    /// Dialog nastavi CurrentTemplateSet pred TagProperty.
    /// </summary>
    public interface ITagValueEditControlEx : ITagValueEditControl
    {
        TemplateSet CurrentTemplateSet { get; set; }
    }
}
