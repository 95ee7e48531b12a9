using System.ComponentModel;
using System.Windows.Forms;


using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
    /// <summary>
    /// Vstupní bod pro modul, tento vstupní bod je ve výchozím stavu využíván managementem k volání popisovaných metod.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {

        /// <summary>
        /// Přeposílání uzlu ze stromové struktury do záložek použitých modulem
        /// </summary>
        /// <param name="treeItemInfo">Objekt s informacemi o vybraném uzlu</param>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
 
        }

        /// <summary>
        /// Přeposílání informace o aktivním jazyce do všech designer modulů
        /// </summary>
        /// <param name="language">Aktivní jazyk</param>
        public void ActiveLanguageChanged(Language language)
        {
            
        }


        
    }
}
