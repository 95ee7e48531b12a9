using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.BussinesLayer
{
    /// <summary>
    /// Naplneni obchodu demodaty. Demodata stahuje a uklada prenos dat (metoda prenosu FillDemoData), ktery v Designeru
    /// obsluhuje modul "Exchange"; zde je dotaz uzivateli a predani prace tomuto modulu.
    /// </summary>
    public class DemoData
    {
        private readonly DesignerInfrastructure infrastructure;

        public DemoData(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
        }

        /// <summary>
        /// Po potvrzeni necha modul prenosu dat naplnit demodata. Vraci true, kdyz je modul naplnil; jinak (zamitnuti,
        /// modul prenosu chybi nebo neuspel) false, neuspech oznami.
        /// </summary>
        public bool fillDemoData()
        {
            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0),
                    getText("Confirm", "Naplnit obchod demodaty? Do obchodu se doplní ukázková měna a jazyk, výrobci a zboží."),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            object result = infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "FillDemoData");
            if (result is bool && (bool)result)
                return true;

            StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0),
                getText("Failed", "Demodata se nepodařilo naplnit: přenos dat není k dispozici nebo skončil chybou."),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        private string getText(string key, string defaultText)
        {
            string text = infrastructure.LanguageManager.GetString("DemoData." + key);
            return string.IsNullOrEmpty(text) ? defaultText : text;
        }
    }
}
