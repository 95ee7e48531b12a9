using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Editor ulohy stazeni objednavek (RefreshOrdersTask): uloha nema zadne parametry (agendy i zpusob vymeny
    /// urcuje sama), a protoze editor neni ITaskBaseEdit, modul planovace u ni ukaze, ze parametry nema.
    /// </summary>
    public class RefreshOrdersTaskEdit : UserControl
    {
    }
}
