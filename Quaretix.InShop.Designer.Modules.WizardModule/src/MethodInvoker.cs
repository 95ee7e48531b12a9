/*
 * Routes calls from the host into the wizard module. Menu clicks, the startup check and the data
 * protection queries go to static methods of ModuleControl. Language changes and the first-run
 * wizard go through InstanceInfo.Instance, and only when that instance exists. Most handlers are
 * thin adapters, and ContentTreeNodeSelected does nothing.
 */
using BusinessLayer = Quaretix.InShop.BusinessLayer;
using Actions = Quaretix.InShop.Designer.Modules.Actions;
using Menu = Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        // -----------------------------------------------------------------------------------------
        public void ContentTreeNodeSelected(Menu.TreeItemInfo treeItemInfo)
        {
        }

        // -----------------------------------------------------------------------------------------
        public void ActiveLanguageChanged(BusinessLayer.Language language)
        {
            // A language change can arrive before the shared instance exists; the null check then
            // skips the call instead of throwing.
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.ChangeLanguage();
            }
        }

        public void ShowFirstRunWizard()
        {
            // With no shared instance the request is dropped silently, and no wizard opens.
            if (InstanceInfo.Instance != null) InstanceInfo.Instance.ShowFirstRunWizard();
        }

        public void OnMenuItemClick(Quaretix.InShop.Designer.Modules.Menu.MenuItemInfo menuItemInfo)
        {
            long menuItemID = menuItemInfo.MenuItemID;

            if (menuItemID == 900124) //nabídka Data -> Šifrování dat
            {
                ShowDataProtectionWizard(false, false);
            }

        }

        /// <summary>
        /// Ukazani pruvodce ochranou dat, pokud neni zabezpeceni dat dokonceno,
        /// nebo pokud zbyvaji stare hashe ci zaznamy bez osobnich udaju.
        /// </summary>
        public void StartupAgendaShown()
        {
            int remainingOldHashes;
            int remainingInitLegacy;
            // IsDataProtectionFinished returns false on any exception, so a database error also
            // opens the full wizard with every page.
            if (!ModuleControl.IsDataProtectionFinished(out remainingOldHashes, out remainingInitLegacy))
            {
                ShowDataProtectionWizard(false, false);
                return;
            }

            // Protection is finished at this point. Old hashes take priority: with 2 old hashes
            // and 1 legacy record only the hashing page opens, and the legacy records are not
            // handled in this call. With both counts at 0 or -1, nothing is shown.
            if (remainingOldHashes > 0)
                ShowDataProtectionWizard(true, false);
            else if (remainingInitLegacy > 0)
                ShowDataProtectionWizard(false, true);
        }

        /// <summary>
        /// Zjisti, zda je zabezpeceni dat dokonceno
        /// </summary>
        /// <returns></returns>
        public bool IsDataProtectionFinished()
        {
            int remainingOldHashes;
            int remainingInitLegacy;
            // Only the boolean is used and the counts are discarded, but the call may still write
            // the old-hash flag to the database.
            return ModuleControl.IsDataProtectionFinished(out remainingOldHashes, out remainingInitLegacy);
        }

        public void ShowDataProtectionWizard(bool onlyHashingPage, bool onlyInitLegacyPage)
        {
            ModuleControl.ShowDataProtectionWizard(onlyHashingPage, onlyInitLegacyPage);
        }
    }
}
