/*
 * Extends the configured SQL command set with one lookup that fetches a command by name and
 * applies the shop GUID to it as the @GUIeShop parameter value.
 */
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using System.Collections.Generic;

namespace Quaretix.InShop.MoneyS5Connectors.Utils
{
    public class MoneyS5SQLAccessCommands : SQLAccessCommands
    {
        public MoneyS5SQLAccessCommands(List<DataConnectors.Configurations.SQLAccess> SQLACommands)
            :base(SQLACommands)            
        {
            
        }
        public string GetCommandByNameAndApplyEshopGUI(string name, string EshopGUI)
        {
            string cmd = GetCommandByName(name);
            cmd = ApplyParamToCommand(cmd, "@GUIeShop", EshopGUI);
            return cmd;
        }

    }
}
