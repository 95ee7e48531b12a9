/*
 * Holds a list of named SQL command texts, returns one by name and fills in parameters by plain
 * text replacement, one parameter per call.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.SQLDataAccessProvider
{
    public class SQLAccessCommands
    {
        private List<SQLAccess> _lSQLACommands = null;

        public SQLAccessCommands(List<SQLAccess> SQLACommands)
        {
            this._lSQLACommands = SQLACommands;
        }

        public string GetCommandByName(string name)
        {
            // Case-sensitive comparison where the first match wins; returns null when no name
            // matches.
            foreach (SQLAccess sqlA in _lSQLACommands)
            {
                if (sqlA.Name == name)
                    return sqlA.Command;
            }

            return null;
        }

        public string ApplyParamToCommand(string command, string paramName, string paramValue)
        {
            if ((!string.IsNullOrEmpty(command)) && (!string.IsNullOrEmpty(paramName)))
            {
                // Replaces every occurrence verbatim: "ID=@ID" with "@ID" and "5" becomes "ID=5".
                command = command.Replace(paramName, paramValue);
            }

            return command;
        }
    }
}
