using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
	public partial class FormAGSettings
	{
		/// <summary>
		/// Shows the rule in the detail grid beside the rules (what it groups, by which value, its main product and
		/// what it does with the items); null empties the grid.
		/// </summary>
		private void ShowRuleDetail(GroupingRule rule)
		{
			_showingRule = rule;
			detailGrid.BeginUpdate();
			detailGrid.DeleteItems();
			if (rule != null)
			{
				AddHeader("Detail.Rule", rule.Name);
				AddRow("Detail.Active", "Aktivní", rule.Active);
				AddRow("Detail.Conditions", "Seskupovat", rule.GroupingConditions != null && !rule.GroupingConditions.IsEmpty
					? getConditionsDescription(rule.GroupingConditions) : getText("IncludeAll", "vše"));
				AddRow("Detail.GroupingValue", "Podle hodnoty", getGroupingValueDescription(rule.GroupingValue));
				if (rule.CreateMainProductEnabled && rule.MainSetting.NewMainSetting != null)
					AddRow("Detail.NewMain", "Hlavní vytvářet podle", getNewMainSourceDescription(rule.MainSetting.NewMainSetting));
				else if (rule.MainSetting.IsMainProduct)
					AddRow("Detail.ExistingMain", "Hlavní má hodnotu v", getFieldValueDescription(rule.MainSetting.GroupingValueField));
				else
					AddText("Detail.NoMain", getText("Detail.NoMain", "Bez hlavních výrobků"));
				AddRow("Detail.HideCoupled", "Skrývat položky", rule.HideCoupled);
				AddRow("Detail.PropertyBindings", "Vazby vlastností", rule.PropertyBindings == null ? 0 : rule.PropertyBindings.Count);
			}
			detailGrid.EndUpdate();
		}
	}
}
