/*
 * Holds the settings for one auto-grouping main product and for how a new main product is built,
 * and moves them between an XML node, a GlobalSettSubSection store and other instances.
 * MainSetting owns a FieldValueSetting, a NewMainSetting and a GroupingConditions, and its load,
 * save and copy methods pass each part on to that part's own matching method, while Equals
 * compares the parts through static Equals methods. Load and Save share key names, and MainSetting
 * prefixes its keys with the ident it is given. NewMainSetting stays null until a load or a CopyTo
 * assigns it, so GetNewCatalogueNumber needs one of those to run first.
 */
using System;
using System.Data.SqlClient;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DateAPI;
using System.Linq;


namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// Mutable option set held in MainSetting.NewMainSetting; it is filled by the two load methods,
    /// written by Save, duplicated by CopyTo and compared by Equals.
    /// </summary>
    public class NewMainSetting
    {
        public enum NewMainSourceEnum
        {
            anyitem,
            markedbysignitem,
            minpriceitem,
            firstcataloguenumber
        }

        /// <summary>
        /// A field rather than a property; both loaders pass its current value to Functions.asEnum
        /// as the second argument, so on a fresh instance that value is anyitem.
        /// </summary>
        public NewMainSourceEnum Source = NewMainSourceEnum.anyitem;
        public bool RemoveSuffixFromName { get; set; }
        public string SuffixStartingChar { get; set; }
        public bool UseCommonPartOfName { get; set; }
        public string CommonPartOfNameMethod { get; set; }
        public bool UseCommonPartOrNameAppendix { get; set; }
        public string CatalogueNumberPrefix { get; set; }
        public bool UseCatalogueNumberPrefix { get; set; }
        /// <summary>
        /// Load stores these lower-cased, Save joins them with ';', and CopyTo gives the target its
        /// own array, turning null into an empty one.
        /// </summary>
        public string[] BalastWords { get; set; }
        public bool RemoveBalastWords { get; set; }
        public string SigningField { get; set; }



        /// <summary>
        /// Reads the options from values under the given node; where a third argument is given it
        /// serves as the fallback, e.g. "(" for SuffixStartingChar and "Sign1" for SigningField.
        /// </summary>
        internal void LoadFromXml(XmlNode node)
        {
            Source = Functions.asEnum<NewMainSourceEnum>(Functions.getNodeValue(node, "Source"), Source);
            RemoveSuffixFromName = Functions.asBoolXmlNode(node, "RemoveSuffixFromName");
            SuffixStartingChar = Functions.getNodeValue(node, "SuffixStartingChar", "(");
            SigningField = Functions.getNodeValue(node, "SigningField", "Sign1");
            // The second argument is !RemoveSuffixFromName, so this line must stay after the one
            // that reads RemoveSuffixFromName; with RemoveSuffixFromName true that argument is
            // false.
            UseCommonPartOfName = Functions.asBoolXmlNode(node, "UseCommonPartOfName", !RemoveSuffixFromName);
            UseCommonPartOrNameAppendix = Functions.asBoolXmlNode(node, "UseCommonPartOrNameAppendix");
            CommonPartOfNameMethod = Functions.getNodeValue(node, "CommonPartOfNameMethod", "");
            UseCatalogueNumberPrefix = Functions.asBoolXmlNode(node, "UseCatalogueNumberPrefix");
            CatalogueNumberPrefix = Functions.getNodeValue(node, "CatalogueNumberPrefix");
        }

        /// <summary>
        /// Reads under fixed key names, several of which differ from the property names
        /// (RemoveSuffixName, SuffixChar); Save writes the same keys, so renaming one means
        /// changing both methods.
        /// </summary>
        internal void Load(GlobalSettSubSection subSection, String ident)
        {
            Source = Functions.asEnum<NewMainSourceEnum>(subSection.GetSettValue("Source", String.Empty) as String, Source);
            RemoveSuffixFromName = Functions.asBool(subSection.GetSettValue("RemoveSuffixName"));
            // Same ordering rule as in LoadFromXml: RemoveSuffixFromName must already be read,
            // because its negation is passed here.
            UseCommonPartOfName = Functions.asBool(subSection.GetSettValue("UseCommonPartOfName"), !RemoveSuffixFromName);
            UseCommonPartOrNameAppendix = Functions.asBool(subSection.GetSettValue("UseCommonPartOrNameAppendix"));
            CommonPartOfNameMethod = subSection.GetSettValue("CommonPartOfNameMethod", String.Empty) as String;
            SuffixStartingChar = subSection.GetSettValue("SuffixChar", "(") as String;
            SigningField = subSection.GetSettValue("SigningField", "Sign1") as String;
            UseCatalogueNumberPrefix = Functions.asBool(subSection.GetSettValue("UseCatalogueNumberPrefix"));
            CatalogueNumberPrefix = subSection.GetSettValue("CatalogueNumberPrefix", String.Empty) as String;
            RemoveBalastWords = Functions.asBool(subSection.GetSettValue("RemoveBalastWords"));
            // The second argument is a built-in semicolon-separated list. The text is lower-cased
            // and then split on ';', so "Vel;Bar" gives {"vel","bar"}; Split keeps empty pieces,
            // so "a;;b" gives three entries, one empty. An empty string takes the else branch and
            // yields an empty array instead of one empty word.
            String balastWords = subSection.GetSettValue("BalastWords", "vel;bar;velikost;barva;rozměr") as String;
            if (!String.IsNullOrEmpty(balastWords))
                BalastWords = balastWords.ToLower().Split(';');
            else
                BalastWords = new String[0];
        }

        /// <summary>
        /// Writes under the same keys Load reads. Unlike Load it does not lower-case BalastWords,
        /// so a mixed-case array is stored mixed-case and comes back lower-cased on the next Load.
        /// </summary>
        internal void Save(GlobalSettSubSection subSection, String ident)
        {
            subSection.SettGlobalValue("Source", Source.ToString(), true);
            subSection.SettGlobalValue("RemoveSuffixName", RemoveSuffixFromName, true);
            subSection.SettGlobalValue("UseCommonPartOfName", UseCommonPartOfName, true);
            subSection.SettGlobalValue("UseCommonPartOrNameAppendix", UseCommonPartOrNameAppendix, true);
            subSection.SettGlobalValue("CommonPartOfNameMethod", CommonPartOfNameMethod, true);
            subSection.SettGlobalValue("SuffixChar", SuffixStartingChar, true);
            subSection.SettGlobalValue("SigningField", SigningField, true);
            subSection.SettGlobalValue("UseCatalogueNumberPrefix", UseCatalogueNumberPrefix, true);
            subSection.SettGlobalValue("CatalogueNumberPrefix", CatalogueNumberPrefix, true);
            // A null array is replaced with an empty one on this instance itself before joining,
            // so {"vel","bar"} is stored as "vel;bar" and an empty array as an empty string, which
            // Load turns back into an empty array.
            if (BalastWords == null)
                BalastWords = new String[0];
            subSection.SettGlobalValue("BalastWords", String.Join(";", BalastWords), true);
            subSection.SettGlobalValue("RemoveBalastWords", RemoveBalastWords, true);
        }

        /// <summary>
        /// Overwrites every option on target. Strings and the enum are assigned directly, while
        /// BalastWords is copied element by element into a new array, so later edits to one
        /// instance's array don't show in the other.
        /// </summary>
        internal void CopyTo(NewMainSetting target)
        {
            target.Source = Source;
            target.RemoveSuffixFromName = RemoveSuffixFromName;
            target.UseCommonPartOfName = UseCommonPartOfName;
            target.UseCommonPartOrNameAppendix = UseCommonPartOrNameAppendix;
            target.CommonPartOfNameMethod = CommonPartOfNameMethod;
            target.SuffixStartingChar = SuffixStartingChar;
            target.SigningField = SigningField;
            target.UseCatalogueNumberPrefix = UseCatalogueNumberPrefix;
            target.CatalogueNumberPrefix = CatalogueNumberPrefix;
            if (BalastWords != null)
            {
                target.BalastWords = new String[BalastWords.Length];
                for (int i = 0; i < BalastWords.Length; i++)
                    target.BalastWords[i] = BalastWords[i];
            }
            else
                target.BalastWords = new String[0];
            target.RemoveBalastWords = RemoveBalastWords;
        }

        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise all eleven options are compared
        /// in turn, and &amp;&amp; stops evaluating at the first difference. Strings compare by
        /// value with ==, and the word arrays go through Functions.IsEqual.
        /// </summary>
        public static bool Equals(NewMainSetting setting1, NewMainSetting setting2)
        {
            if (setting1 == null && setting2 == null)
                return true;
            else if (setting1 == null || setting2 == null)
                return false;
            else
            {
                bool Equals = (setting1.Source == setting2.Source);
                Equals = Equals && (setting1.RemoveSuffixFromName == setting2.RemoveSuffixFromName);
                Equals = Equals && (setting1.UseCommonPartOfName == setting2.UseCommonPartOfName);
                Equals = Equals && (setting1.UseCommonPartOrNameAppendix == setting2.UseCommonPartOrNameAppendix);
                Equals = Equals && (setting1.CommonPartOfNameMethod == setting2.CommonPartOfNameMethod);
                Equals = Equals && (setting1.SuffixStartingChar == setting2.SuffixStartingChar);
                Equals = Equals && (setting1.SigningField == setting2.SigningField);
                Equals = Equals && (setting1.UseCatalogueNumberPrefix == setting2.UseCatalogueNumberPrefix);
                Equals = Equals && (setting1.CatalogueNumberPrefix == setting2.CatalogueNumberPrefix);
                Equals = Equals && Functions.IsEqual(setting1.BalastWords, setting2.BalastWords);
                Equals = Equals && (setting1.RemoveBalastWords == setting2.RemoveBalastWords);
                return Equals;
            }
        }
    }
    
    /// <summary>
    /// Top-level setting for a main product. GroupingValueField and Conditions start as empty
    /// instances, while NewMainSetting starts null and both loaders create it afresh.
    /// </summary>
    public class MainSetting
    {
        public bool IsMainProduct = true;
        public FieldValueSetting GroupingValueField = new FieldValueSetting();
        public bool SetSaleForbidden = true;
        public bool CreateNewOnlyWhenMarkedExists = false;
        public GroupingConditions Conditions = new GroupingConditions();
        /// <summary>
        /// Null until LoadFromXml, Load or a CopyTo from a source that has one assigns it;
        /// GetNewCatalogueNumber dereferences it directly.
        /// </summary>
        public NewMainSetting NewMainSetting;
        public bool UseConditions = false;
        public bool MergeProperties = false;


        /// <summary>
        /// GroupingValueField and NewMainSetting are replaced with new instances before loading, so
        /// nothing from earlier loads survives in them. When there is no NewMainSetting node, the
        /// new instance keeps its fresh defaults, such as Source anyitem.
        /// </summary>
        internal void LoadFromXml(XmlNode node)
        {
            IsMainProduct = Functions.asBoolXmlNode(node, "IsMainProduct", IsMainProduct);
            GroupingValueField = new FieldValueSetting();
            XmlNode GroupingValueFieldNode = node.SelectSingleNode("GroupingValueField");
            GroupingValueField.LoadFromXml(GroupingValueFieldNode);
            SetSaleForbidden = Functions.asBoolXmlNode(node, "SetSaleForbidden|SaleForbidden", SetSaleForbidden);
            NewMainSetting = new NewMainSetting();
            XmlNode NewMainSettingNode = node.SelectSingleNode("NewMainSetting");
            if (NewMainSettingNode != null)
            {
                NewMainSetting.LoadFromXml(NewMainSettingNode);
            }
            CreateNewOnlyWhenMarkedExists = Functions.asBoolXmlNode(node, "CreateNewOnlyWhenMarkedExists", CreateNewOnlyWhenMarkedExists);
            // Without a Conditions node the existing conditions are cleared, so a reload leaves
            // none from before.
            XmlNode Conditionsnode = node.SelectSingleNode("Conditions");
            if (Conditionsnode != null)
                Conditions.LoadFromXml(Conditionsnode);
            else
                Conditions.Clear();
            UseConditions = Functions.asBoolXmlNode(node, "UseConditions", UseConditions);
        }

        /// <summary>
        /// Prefixes the grouping value: with UseCatalogueNumberPrefix false, "123" becomes
        /// "MAIN-123"; with it true and prefix "GRP-", it becomes "GRP-123". A null prefix
        /// concatenates as empty and gives "123".
        /// </summary>
        internal String GetNewCatalogueNumber(String strGroupingValue)
        {
            if (!NewMainSetting.UseCatalogueNumberPrefix)
                return "MAIN-" + strGroupingValue;
            else
                return NewMainSetting.CatalogueNumberPrefix + strGroupingValue;
        }

        /// <summary>
        /// Keys are built from ident plus a suffix; ident "A" gives "A.IsMainProduct", "A.GVField",
        /// "A.New", "A.MarkedExists" and "A.Conds". Each bool passes its current field value as the
        /// second argument.
        /// </summary>
        internal void Load(GlobalSettSubSection subSection, String ident)
        {
            IsMainProduct = Functions.asBool(subSection.GetSettValue(ident + ".IsMainProduct"), IsMainProduct);
            GroupingValueField = new FieldValueSetting();
            GroupingValueField.Load(subSection, ident + ".GVField");
            SetSaleForbidden = Functions.asBool(subSection.GetSettValue(ident + ".SetSaleForbidden"), SetSaleForbidden);
            NewMainSetting = new NewMainSetting();
            NewMainSetting.Load(subSection, ident + ".New");
            MergeProperties = Functions.asBool(subSection.GetSettValue(ident + ".MergeProperties"), MergeProperties);
            CreateNewOnlyWhenMarkedExists = Functions.asBool(subSection.GetSettValue(ident + ".MarkedExists"), CreateNewOnlyWhenMarkedExists);
            // Clearing first makes the load start from an empty condition set.
            Conditions.Clear();
            Conditions.Load(subSection, ident + ".Conds");
            UseConditions = Functions.asBool(subSection.GetSettValue(ident + ".UseConditions"), UseConditions);
        }

        /// <summary>
        /// Writes under the same ident-prefixed keys Load reads. Null parts are skipped, and
        /// Conditions are written only when they are not empty.
        /// </summary>
        internal void Save(GlobalSettSubSection subSection, String ident)
        {
            if (GroupingValueField != null) GroupingValueField.Save(subSection, ident + ".GVField");
            subSection.SettGlobalValue(ident + ".SetSaleForbidden", SetSaleForbidden, true);
            subSection.SettGlobalValue(ident + ".MergeProperties", MergeProperties, true);
            if (NewMainSetting != null)
                NewMainSetting.Save(subSection, ident + ".New");
            subSection.SettGlobalValue(ident + ".MarkedExists", CreateNewOnlyWhenMarkedExists, true);
            if (Conditions != null && !Conditions.IsEmpty)
            {
                Conditions.Save(subSection, ident + ".Conds");
            }
            subSection.SettGlobalValue(ident + ".UseConditions", UseConditions, true);
            subSection.SettGlobalValue(ident + ".IsMainProduct", IsMainProduct, true);
        }

        /// <summary>
        /// Gives target its own GroupingValueField, NewMainSetting and Conditions instances, each
        /// filled by that part's CopyTo, so the two settings share none of them. A null
        /// GroupingValueField or NewMainSetting is copied as null, but a null Conditions becomes a
        /// new empty GroupingConditions on target.
        /// </summary>
        internal void CopyTo(MainSetting target)
        {
            target.IsMainProduct = IsMainProduct;
            target.CreateNewOnlyWhenMarkedExists = CreateNewOnlyWhenMarkedExists;
            target.SetSaleForbidden = SetSaleForbidden;
            target.MergeProperties = MergeProperties;
            if (GroupingValueField != null)
            {
                target.GroupingValueField = new FieldValueSetting();
                GroupingValueField.CopyTo(target.GroupingValueField);
            }
            else
                target.GroupingValueField = null;
            if (NewMainSetting != null)
            {
                target.NewMainSetting = new NewMainSetting();
                NewMainSetting.CopyTo(target.NewMainSetting);
            }
            else
                target.NewMainSetting = null;
            if (Conditions != null)
            {
                target.Conditions = new GroupingConditions();
                Conditions.CopyTo(target.Conditions);
            }
            else
                target.Conditions = new GroupingConditions();
            target.UseConditions = UseConditions;
        }

        /// <summary>
        /// Uses the same null rules as NewMainSetting.Equals. The nested parts are compared through
        /// FieldValueSetting.Equals, NewMainSetting.Equals and GroupingConditionTree.Equals, after
        /// the four flags.
        /// </summary>
        public static bool Equals(MainSetting setting1, MainSetting setting2)
        {
            if (setting1 == null && setting2 == null)
                return true;
            else if (setting1 == null || setting2 == null)
                return false;
            else
            {
                bool Equals = (setting1.CreateNewOnlyWhenMarkedExists == setting2.CreateNewOnlyWhenMarkedExists);
                Equals = Equals && setting1.IsMainProduct == setting2.IsMainProduct;
                Equals = Equals && (setting1.SetSaleForbidden == setting2.SetSaleForbidden);
                Equals = Equals && (setting1.MergeProperties == setting2.MergeProperties);
                Equals = Equals && FieldValueSetting.Equals(setting1.GroupingValueField, setting2.GroupingValueField);
                Equals = Equals && Modules.Custom.AutoGrouping.NewMainSetting.Equals(setting1.NewMainSetting, setting2.NewMainSetting);
                Equals = Equals && GroupingConditionTree.Equals(setting1.Conditions, setting2.Conditions);
                return Equals;
            }
        }
    }

}
