using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// A toolbar filter control; Filter is read when FilterChanged is raised, and properties named
    /// in PermanentProperties are persisted by name.
    /// </summary>
    public interface IAddFilterControl
    {
        string UniqueKey { get; set; }
        string[] PermanentProperties { get; }

        Quaretix.InShop.UserFilters.Filter Filter { get; }
        bool Active { get; set; }
        event EventHandler FilterChanged;

        event EventHandler SettingChanged;

        //
        // Summary:
        //     Gets the ToolStripButton that is displayed to user
        System.Windows.Forms.ToolStripItem ToolStripItem { get; }

        string AddRemoveMenuCaption { get; }
        string DuplicateMenuCaption { get; }

        // Summary:
        //     Gets or sets the shortcut menu associated with the control.
        //
        // Returns:
        //     The System.Windows.Forms.ContextMenuStrip associated with the control. The default
        //     is null.
        System.Windows.Forms.ContextMenuStrip ContextMenu { get; set; }

        event EventHandler MenuCaptionChanged;

        event EventHandler<OrderChangeRequestEventArgs> OrderChangeRequested;
    }

    /// <summary>
    /// Where a filter control asks to be moved within the toolbar.
    /// </summary>
    public enum OrderChangeRequest 
{ 
FIRST = 0, 
LEFT = 1, 
RIGHT = 2, 
LAST = 3 
}
}
