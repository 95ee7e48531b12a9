using System;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Public methods here are reached by name through the inherited InvokeMethod, so renaming a
    /// method or changing its parameters breaks callers in other modules.
    /// </summary>
    public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// Metoda, vyvani model, aby se znovu obnovil
        /// </summary>
        public void Refresh() 
        {
            // The panel exists only between CreatingInstance and DisposingInstance, so every call
            // that touches it checks for null first.
            if (TagProperties.InstanceInfo.Instance != null)
                TagProperties.InstanceInfo.Instance.LoadTags();
        }

        /// <summary>
        /// Aktivace jazyka
        /// </summary>
        public void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
        {
            if (TagProperties.InstanceInfo.Instance != null)
                TagProperties.InstanceInfo.Instance.RefreshCurrentTag();
        }

        /// <summary>
        /// Zobrazeni dialogu s tagem urcenym skupinou, tgem a naslovem okna dialogu a vlastnim nazvem tagu
        /// </summary>
        public void ShowTagControlForm(string TagGroup, string Tag, string Caption)
        {
            // An empty or null Tag opens the whole group without preselecting a tag.
            if (String.IsNullOrEmpty(Tag))
                TagProperties.TagGroupFormHelper.ShowForm(TagGroup, Caption);
            else
                TagProperties.TagGroupFormHelper.ShowForm(TagGroup, Tag, Caption);
        }

        /// <summary>
        /// Zobrazeni dialogu s tagem urcenym skupinou, tgem a naslovem okna dialogu podzskupiny tagu a vlastnim nazvem tagu
        /// </summary>
        public void ShowTagControlForm(string TagGroup, string Tag, string Caption, string[] Tags, string[] TagLabels)
        {
            // With no Tag, the Tags and TagLabels subset is ignored and the whole group opens, as
            // in the overload above.
            if (String.IsNullOrEmpty(Tag))
                TagProperties.TagGroupFormHelper.ShowForm(TagGroup, Caption);
            else
                Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupFormHelper.ShowForm(TagGroup, Tag, Caption, Tags, TagLabels);
        }

        /// <summary>
        /// Zobrazení dialogu s tagem urceneym skupinou, tagem, naslovem dialogu, textem a jeho popisem
        /// </summary>                
        public void ShowTagControlFormWithTexts(string TagGroup, string Tag, string Caption, string TextGroup, string Description)
        {
            TagProperties.TagGroupFormHelper.ShowFormWithTexts(TagGroup, Tag, Caption, TextGroup, Description);
        }

        /// <summary>
        /// Zobrazeni textove skupiny
        /// </summary>
        /// <param name="Caption">Popisek okna dialogu</param>
        /// <param name="TextGroup">Textova skupina</param>
        /// <param name="Description">Azednik textu</param>
        public void ShowTextGroupForm(string Caption, Quaretix.InShop.LayoutModule.TextGroup TextGroup, string Description)
        {
            TagProperties.TagGroupFormHelper.ShowTextGroupForm(Caption, TextGroup, Description);
        }

        /// <summary>
        /// Zobrazí okno s požadavkem na zobrazení dané položky
        /// </summary>
        public void SelectItem(string groupName, string tagName, string tagPropertyName)
        {

            // The group result is not used below; only the tag is needed to look up the property.
            Quaretix.InShop.LayoutModule.TagGroups group = TagProperties.InstanceInfo.LayoutModule.GetTagGroupsByName(groupName);
            Quaretix.InShop.LayoutModule.Tag tag = TagProperties.InstanceInfo.LayoutModule.GetTag(tagName);

            Quaretix.InShop.LayoutModule.TagProperties tagProperty = null;
            // The tag is dereferenced only when a property name is given, so a missing tag fails
            // here only in that case.
            if (!String.IsNullOrEmpty(tagPropertyName)) tagProperty = tag.TagProperties.FindByName(tagPropertyName);

            // Unlike Refresh, this does not check Instance for null, so it needs the panel to be
            // open.
            Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.InstanceInfo.Instance.LoadTags(groupName, tagName, tagProperty);
        }

        /// <summary>
        /// Vykonani akce. Muze to byt vice akci oddelenych strednikem. 
        /// Priklad: Select:MainFormContent/th.HeaderContentStart/SubTitle, musi se zobrazit tato polozka tagu, mela by se pokud mozno zobrazit i la zalozka Nastaveni
        /// </summary>
        public void DoAction(string action) {
            // Pending window messages are processed first so the panel can finish loading before
            // it is asked to select an item.
            System.Windows.Forms.Application.DoEvents();

            // Each part split on semicolons is handled by a recursive call, so
            // "Select:A/B;Show:C/D" runs two selections in order.
            if (action.Contains(";"))
            {

                try
                {
                    string[] actions = action.Split(';');
                    foreach (string act in actions)
                        DoAction(act);
                }
                finally
                {
                }
            }
            else
            {
                // Only the first colon separates the operation from the parameter; any text after
                // a second colon is dropped.
                string[] arr = action.Split(':');
                string operation = arr[0];
                string param = String.Empty;

                // A bare path with no colon counts as a select, e.g. "Main/th.Head" becomes select
                // of group Main, tag th.Head.
                if (arr.Length > 1)
                    param = arr[1];

                else 
                    if (arr[0].Contains("/")) {
                        param = arr[0];
                        operation = "select";
                    }

	            // Other operations are ignored without error; the comparison is case-insensitive.
	            if (operation.ToLower() != "select" && operation.ToLower() != "show") return;

                if (param.StartsWith("/")) param = param.Substring(1);

                // Commas and slashes both separate parts, so "G,T,P" and "G/T/P" give the same
                // group, tag and property; parts after the third are ignored.
                string[] paramArr = param.Split(new char[] {',', '/' });
                string groupName = String.Empty;
                string tagName = String.Empty;
                string tagPropertyName = String.Empty;

                if (paramArr.Length > 0) groupName = paramArr[0];
                if (paramArr.Length > 1) tagName = paramArr[1];
                if (paramArr.Length > 2) tagPropertyName = paramArr[2];
            
                SelectItem(groupName, tagName, tagPropertyName);
            }
        }
    }
}
