/*
 * Extends the base SQLAccessCommands with parameter substitution on named commands. A stored
 * command text is found by name, and each mapping pair is applied to it in list order through
 * ApplyParamToCommand. The nested classes carry the parameter pairs in, and the column/value rows
 * that MoneySxAccess builds from query results out.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.MoneySxConnectors.Utils
{
    public class MoneySxSQLAccessCommands : Quaretix.InShop.DataConnectors.SQLDataAccessProvider.SQLAccessCommands
    {
        public MoneySxSQLAccessCommands(List<Quaretix.InShop.DataConnectors.Configurations.SQLAccess> SQLACommands) : base(SQLACommands)
        {
        }

        public string GetCommandByNameAndApplyEshopGUI(string name, string EshopGUI)
        {
            string retval = base.GetCommandByName(name);
            retval = base.ApplyParamToCommand(retval, "@GUIeShop", EshopGUI);

            return retval;
        }
        /// <summary>
        /// An empty lookup result or a null mapping returns the text unchanged. Pairs are applied
        /// one after another, so each later pair works on the text the earlier ones produced.
        /// </summary>
        public string GetCommandByNameAndApplyMapping(string name, List<CommandParamMapping> mapping)
        {
            string retval = base.GetCommandByName(name);
            if (!string.IsNullOrEmpty(retval))
            {
                if (mapping != null)
                {
                    foreach (var item in mapping)
                    {
                        retval = base.ApplyParamToCommand(retval, item.Key, item.Value);
                    }
                }
            }

            return retval;
        }

        public class CommandParamMapping
        {
            public CommandParamMapping(string key, string value)
            {
                Key = key;
                Value = value;
            }
            public string Key { get; private set; }
            public string Value { get; private set; }
        }

        public class CommandResultRowItem
        {
            public CommandResultRowItem(string key, string value)
            {
                Key = key;
                Value = value;
            }
            public string Key { get; private set; }
            public string Value { get; private set; }
        }
        public class CommandResultRow
        {
            public CommandResultRow()
            {
                Row = new List<CommandResultRowItem>();
            }

            /// <summary>
            /// The setter is private but the list is mutable; MoneySxAccess fills it through
            /// Row.Add.
            /// </summary>
            public List<CommandResultRowItem> Row { get; private set; }
        }

    }
}
