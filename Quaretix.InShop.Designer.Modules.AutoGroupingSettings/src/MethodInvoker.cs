/*
 * Entry points the designer calls on this module. The tree-selection and language-change
 * notifications do nothing. The two show methods open the settings form modally, one of them in
 * read-only mode.
 */
using Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        #region delegaty
        /// <summary>
        /// Delegat metody - událost oznámení designeru, že v navigačním stromě byla vybrána položka
        /// </summary>
        /// <param name="treeItemInfo">Informace o uzlu stromu</param>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
        }


        /// <summary>
        /// Delegat metody - událost oznámení designeru, že se změnil zvolený jazyk
        /// </summary>
        /// <param name="language">Zvolený jazyk</param>
        public void ActiveLanguageChanged(BusinessLayer.Language language)
        {
        }

        #endregion

        /// <summary>
        /// provede otevreni dialogu - jeho modalni zobrazeni
        /// </summary>
        public void ShowWindow()
        {
            FormAGSettings dlg = new FormAGSettings();
            // Blocks until the user closes the dialog.
            dlg.ShowDialog();
        }

        public void ShowWindowReadOnly()
        {
            FormAGSettings dlg = new FormAGSettings();
            // Set before ShowDialog so the form opens already read-only.
            dlg.ReadOnly = true;
            dlg.ShowDialog();
        }
    }
}
