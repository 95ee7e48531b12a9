using System;

namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// Popis funkc v BK pro planovac uloh
    /// </summary>
    public class TaskInfo
    {
        /// <summary>
        /// Describes a callable action offered to the scheduler; it is not an ES exchange task
        /// unless set.
        /// </summary>
        public TaskInfo(string taskIdent)
        {
            TaskIdent = taskIdent;
            IsESExchangeTask = false;
        }

        public TaskInfo(string taskIdent, Type editControl)
        {
            TaskIdent = taskIdent;
            EditControlType = editControl;
            IsESExchangeTask = false;
        }

        /// <summary>
        /// InShopový identifikátor akce
        /// </summary>
        public string TaskIdent { get; set; }
        /// <summary>
        /// Popis akce
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// UÅ¾iteÄnÄjší popis akce
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Funkce se vyvolá pouze pro identifikátory, které mají neprázdný atribut EditControlType.FullName
        /// Tento atribut určuje namespace (Namespace.Classname) ViewControlu, který se dodá BK. Pokud ho BK vrátí, pak se na klientu zobrazí dialog s tímto controlem
        /// </summary>
        public Type EditControlType { get; set; }
        /// <summary>
        /// Výkonná funkce ESsync exchange
        /// </summary>
        public bool IsESExchangeTask { get; set; }
        /// <summary>
        /// Shows the label when it is set, otherwise the ident.
        /// </summary>
        override public string ToString()
        {
            if (!string.IsNullOrEmpty(Label)) return Label;
            return TaskIdent;
        }
    }
}
