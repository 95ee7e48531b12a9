/*
 * Picks a Property through a dialog, starting from an initial value and limited to the allowed
 * types.
 */
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
  public interface IPropertySelector
  {
    Property ShowDialog(DesignerInfrastructure infrastructure, Form parent, Property initialProperty, EnumPropertyType[] types);
  }
}
