using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// A page of the external tools module (live chat, OpenSearch, RSS, social networks). The module's ModuleControl
    /// hands it the layout module whose tags it edits, shows its description and image above it and saves it.
    /// </summary>
    public interface ISettingsInterface
    {
        /// <summary>
        /// Description shown above the page.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The page holds unsaved changes.
        /// </summary>
        bool DataChanged { get; }

        /// <summary>
        /// The page only shows its settings (the user lacks the right to change them).
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Image shown beside the description.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Layout module with the tags of the page's settings; set before LoadSettings.
        /// </summary>
        Quaretix.InShop.LayoutModule.LayoutModule LayoutModule { get; set; }

        /// <summary>
        /// Marks the page and the module as changed.
        /// </summary>
        void ChangeData();

        bool SaveSettings();

        bool LoadSettings();
    }
}
