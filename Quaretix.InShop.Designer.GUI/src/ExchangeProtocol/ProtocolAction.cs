/*
 * Represents one ACTION element of an exchange protocol and the tree below it. load reads the
 * node's result and time through the base class, creates child actions, subactions and exceptions
 * recursively into items, keeps ERRORITEM children in a separate list and remembers the first
 * exception. The error flags and the find and collect methods walk only nested ProtocolAction
 * children, so the outcome of a subaction never affects them.
 */
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Akce vymeny (uzel ACTION s atributy name, result, time). Obsahuje vnorene akce (ACTION,
    /// SUBACTION), vyjimku (EXCEPTION) a chybne polozky (ERRORITEM).
    /// </summary>
    public class ProtocolAction : ProtocolItem
    {
        public string Name;
        public List<ProtocolItem> items = new List<ProtocolItem>();
        public List<ErrorItem> errorItems = new List<ErrorItem>();
        public ProtocolException exception;

        public override bool WasError
        {
            get
            {
                // An action counts as failed when its own result is FAILED or ABORT, when it
                // contains an exception, or when any nested action failed. A failed subaction
                // alone does not count.
                if (base.WasError || exception != null) return true;
                foreach (ProtocolItem item in items)
                    if (item is ProtocolAction && item.WasError) return true;
                return false;
            }
        }

        public override bool WithErrorItems
        {
            get
            {
                // Error items can come from this action's ERRORITEM children, from a WITHERRORS
                // result, or from any nested action.
                if (errorItems.Count > 0 || base.WithErrorItems) return true;
                foreach (ProtocolItem item in items)
                    if (item is ProtocolAction && item.WithErrorItems) return true;
                return false;
            }
        }

        internal override void load(XmlNode node, Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
        {
            base.load(node, languageManager);
            Name = Functions.getNodeValue(node, "@name");

            foreach (XmlNode child in node.ChildNodes)
            {
                ProtocolItem item = null;
                switch (child.Name)
                {
                    case "ACTION": item = new ProtocolAction(); break;
                    case "SUBACTION": item = new ProtocolSubaction(); break;
                    case "EXCEPTION": item = new ProtocolException(); break;
                    // Error items are kept apart from items and never added to it, so the loops
                    // over items never reach them.
                    case "ERRORITEM":
                        ErrorItem errorItem = new ErrorItem(languageManager);
                        errorItem.load(child);
                        errorItems.Add(errorItem);
                        break;
                }
                // Child elements with any other name are ignored.
                if (item == null) continue;
                item.load(child, languageManager);
                items.Add(item);
                // Only the first EXCEPTION child is kept in exception; later ones are stored in
                // items only.
                if (exception == null && item is ProtocolException) exception = (ProtocolException)item;
            }
        }

        /// <summary>
        /// Prvni vyjimka v teto akci nebo v jejich vnorenych akcich.
        /// </summary>
        internal ProtocolException findException()
        {
            if (exception != null) return exception;
            foreach (ProtocolItem item in items)
            {
                ProtocolAction action = item as ProtocolAction;
                ProtocolException found = action != null ? action.findException() : null;
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Jmeno prvni (nejhloubeji vnorene) akce, ktera skoncila chybou (vyjimka, FAILED, ABORT).
        /// </summary>
        internal string findFailedActionName()
        {
            // Nested actions are searched before this one, so the deepest failed action wins. For
            // example, an outer FAILED action whose inner action also FAILED returns the inner
            // name.
            foreach (ProtocolItem item in items)
            {
                ProtocolAction action = item as ProtocolAction;
                string name = action != null ? action.findFailedActionName() : null;
                if (name != null) return name;
            }
            if (exception != null || Result == ResultEnum.FAILED || Result == ResultEnum.ABORT)
                return Name;
            return null;
        }

        internal void collectErrorItems(List<ErrorItem> list)
        {
            // Appends depth-first in protocol order: this action's error items come before those
            // of its nested actions.
            list.AddRange(errorItems);
            foreach (ProtocolItem item in items)
                if (item is ProtocolAction) ((ProtocolAction)item).collectErrorItems(list);
        }

        internal System.DateTime lastTime()
        {
            System.DateTime last = time;
            foreach (ProtocolItem item in items)
            {
                // Nested actions contribute their own latest time and other items their own time.
                // For example, an action at 10:00:02 with a subaction at 10:00:05 returns
                // 10:00:05.
                System.DateTime t = item is ProtocolAction ? ((ProtocolAction)item).lastTime() : item.time;
                if (t > last) last = t;
            }
            return last;
        }
    }
}
