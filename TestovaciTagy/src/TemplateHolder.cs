using System;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Markup of a template file kept in the shop's cache with the time it was read (a newer file
    /// replaces it).
    /// </summary>
    [Serializable]
    public class TemplateHolder
    {
        public string Template { get; set; }
        public DateTime CachedTime { get; set; }
    }
}
