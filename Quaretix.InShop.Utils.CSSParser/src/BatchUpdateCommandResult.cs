/*
 * Accumulates the outcomes of several update commands into one result, summing affected counts and
 * collecting labelled remarks.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Utils.CSSParser
{
    public class BatchUpdateCommandResult : UpdateCommandResult
    {
        public List<string> Remarks = new List<string>();

        public BatchUpdateCommandResult(bool result)
        {
            this.Result = result;
        }

        internal void Append(UpdateCommandResult item, string styleName, BaseElement element, CssUpdateCommand command)
        {
            AffectedItems += item.AffectedItems;
            // Once any appended item fails, Result stays false and is never set back to true.
            if (!item.Result) Result = false;
            // Items with an empty remark add no entry to Remarks.
            if (!string.IsNullOrEmpty(item.Remark))
            {
                string name = string.Empty;
                if (!string.IsNullOrEmpty(styleName))
                {
                    name = styleName + ":";
                }
                if (element != null)
                {
                    name += element.Name;
                }
                string commName = string.Empty;
                if (command != null)
                {
                    commName = command.CommandName + "[";
                }
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(commName)) name += "]=";
                // With styleName "body", element "color" and command "Set", this adds
                // "Set[body:color]=" followed by the remark.
                Remarks.Add(commName + name + item.Remark);
            }
        }
    }
}
