using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
    /// <summary>
    /// Dialog pro vyber jedne vlastnosti obchodu: ciselnik vlastnosti (PropertiesCodebook) omezeny na dane typy, s predem
    /// vybranou vlastnosti initialProperty. Vraci vybranou vlastnost, po zruseni null.
    /// </summary>
    public class PropertySelector : IPropertySelector
    {
        public Property ShowDialog(DesignerInfrastructure infrastructure, Form parent, Property initialProperty, EnumPropertyType[] types)
        {
            List<BaseBusinessObject> selected = CodebookHelper.ShowCodebookForSelection(false, initialProperty, new PropertiesCodebook(),
                infrastructure, infrastructure.InterModuleMethodInvoker, new CodebookParameter("PropertyTypes", types));
            return selected.Count > 0 ? selected[0] as Property : null;
        }
    }
}
