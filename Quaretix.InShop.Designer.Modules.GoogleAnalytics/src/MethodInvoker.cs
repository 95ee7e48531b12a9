namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
	#region Using

	using Quaretix.InShop.Designer.Modules.Menu;

	#endregion

	public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
	{
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{ }
		/// <summary>
		/// Both handlers do nothing; the new modifier hides the base ActiveLanguageChanged rather
		/// than overriding it.
		/// </summary>
		public new void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
		{ }
	}
}
