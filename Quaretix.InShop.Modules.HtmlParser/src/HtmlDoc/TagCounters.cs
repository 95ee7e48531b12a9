/*
 * Counts occurrences of tag names, keyed by lowercase name so that "DIV" and "div" share one
 * counter.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    internal class TagCounters : Dictionary<string, int>
    {
        internal void IncTag(string tagName)
        {
            // A null name throws at ToLower.
            if (!ContainsKey(tagName.ToLower()))
            {
                Add(tagName.ToLower(), 1);
            }
            else
            {
                this[tagName.ToLower()]++;
            }
        }
    }
}
