/*
 * Opens modal dialogs for editing the tags of a tag group, using the shared infrastructure from
 * InstanceInfo. Each ShowForm overload builds a TagGroupForm, sets Infrastructure, calls UpdateGui
 * and then shows the form modally. The ShowFormWithTexts and ShowTextGroupForm methods follow the
 * same order with TagCombineForm and add a text group. Infrastructure has to be set before
 * UpdateGui, because UpdateGui reads it.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    public class TagGroupFormHelper
    {
        public static void ShowForm(string TagGroup, string tag, string Caption)
        {
            TagGroupForm fr = new TagGroupForm();
            // This must come before UpdateGui, which uses Infrastructure for the window title and
            // passes it to the inner TagGroupControl.
            fr.Infrastructure = InstanceInfo.Infrastructure;
            // The three-argument UpdateGui loads the group's tags, selects the given tag and hides
            // the tag list.
            fr.UpdateGui(TagGroup, tag, Caption);
            fr.ShowDialog();
        }

        #region slouží pro zobrazení více-kartového tag dialogu
        public static void ShowForm(string TagGroup, string tag, string Caption, string[] Tags, string[] TagLabels)
        {
            TagGroupForm fr = new TagGroupForm();
            fr.Infrastructure = InstanceInfo.Infrastructure;
            fr.UpdateGui(TagGroup, tag, Caption);
            // The switch strip appears only for two or more tags. For example, Tags {"A","B"}
            // shows it, while null or a single tag leaves it hidden.
            if (Tags != null && Tags.Length > 1)
            {
                fr.userControl.TagSwitch.Visible = true;
                for (int i = 0; i < Tags.Length; i++)
                {
                    // Names are compared case-insensitively, so "Header" matches a loaded tag
                    // "HEADER". TagLabels is indexed in parallel with Tags and needs at least as
                    // many entries. A requested tag that is not in the loaded group gets no
                    // button.
                    string tgname = Tags[i].ToLower();
                    for (int j = 0; j < fr.userControl.TagGroups.Tags.Count; j++)
                        if (fr.userControl.TagGroups.Tags[j].Name.ToLower() == tgname)
                        {
                            System.Windows.Forms.ToolStripButton newbtn = new ToolStripButton(TagLabels[i]);
                            newbtn.Click += new System.EventHandler(fr.userControl.btnTagSelect_Click);
                            newbtn.Image = Properties.Resources.book;
                            newbtn.Tag = Tags[i];
                            fr.userControl.TagSwitch.Items.Add(newbtn);
                            // The break stops at the first match, so each requested tag produces
                            // at most one button.
                            break;
                        }
                }
            }
            fr.ShowDialog();
        }
        #endregion

        public static void ShowForm(string TagGroup, string Caption)
        {
            TagGroupForm fr = new TagGroupForm();
            fr.Infrastructure = InstanceInfo.Infrastructure;
            // The two-argument UpdateGui leaves the tag list visible and selects no tag.
            fr.UpdateGui(TagGroup, Caption);
            fr.ShowDialog();
        }

        public static void ShowFormWithTexts(string TagGroup, string Caption, string TextGroup)
        {
            TagCombineForm fr = new TagCombineForm();
            fr.Infrastructure = InstanceInfo.Infrastructure;
            fr.UpdateGui(TagGroup, Caption, TextGroup);
            fr.ShowDialog();
        }

        public static void ShowFormWithTexts(string TagGroup, string Tag, string Caption, string TextGroup)
        {
            TagCombineForm fr = new TagCombineForm();
            fr.Infrastructure = InstanceInfo.Infrastructure;
            fr.UpdateGui(TagGroup, Tag, Caption, TextGroup);
            fr.ShowDialog();
        }

        public static void ShowFormWithTexts(string TagGroup, string Tag, string Caption, string TextGroup, string Description)
        {
            TagCombineForm fr = new TagCombineForm();
            fr.Infrastructure = InstanceInfo.Infrastructure;
            fr.UpdateGui(TagGroup, Tag, Caption, TextGroup, Description);
            fr.ShowDialog();
        }

        //pro editaci textové šablony
        public static void ShowTextGroupForm(string Caption, TextGroup TextGroup, string Description)
        {
            TagCombineForm fr = new TagCombineForm();
            fr.Infrastructure = InstanceInfo.Infrastructure;
            fr.UpdateGui(Caption, TextGroup);
            fr.ShowDialog();
        }

    }
}
