/*
 * Contract for a component that is told through SchemaImageUpdated and raises
 * OnSchemaImageChanged.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssSchemaImageSettingComponent
    {
        void SchemaImageUpdated();
        event EventHandler<SchemaImageEventArgs> OnSchemaImageChanged;
    }
}
