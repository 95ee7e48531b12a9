/*
 * Carries a message string and a WarningPanelStyle value as event data; the constructor sets both
 * public fields, which stay writable afterwards.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public class WarningEventArgs : EventArgs
    {
        public string Message;

        public global::Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle Style;

        public WarningEventArgs(global::Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle style, string message)
        {
            this.Style = style;
            this.Message = message;
        }
    }
}
