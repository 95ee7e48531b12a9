using URLActionDataRule = Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Tag of a row of the friendly actions list (SEO settings): the action rule the row shows, the language of
    /// the row and whether it is the rule's main row.
    /// </summary>
    public class ActionRuleRowHolder
    {
        public ActionRuleRowHolder(URLActionDataRule.ActionDataRule rule, string langCode, bool isMain)
        {
            Rule = rule;
            LangCode = langCode;
            IsMain = isMain;
        }

        public URLActionDataRule.ActionDataRule Rule { get; private set; }

        public string LangCode { get; set; }

        public bool IsMain { get; private set; }
    }
}
