using System;
using System.Collections.Generic;
using System.Xml;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// One scripted stylesheet change for CSSParser.ProcessCssUpdatesByList: a command name, the
    /// rule and property it applies to (several may be joined with "|", empty means all) and named
    /// parameters. A parameter given more than once is an array parameter; names are not case
    /// sensitive. In an update file the commands read:
    /// &lt;commands&gt;&lt;command name="replaceurl" style=".top" element="background"&gt;
    /// &lt;param name="search"&gt;img/&lt;/param&gt;&lt;param name="replacewith"&gt;images/&lt;/param&gt;
    /// &lt;/command&gt;&lt;/commands&gt;
    /// </summary>
    public class CssUpdateCommand
    {
        /// <summary>
        /// Commands that do not work on existing rules and run once after all the others.
        /// </summary>
        static string[] oneTimeCommands = new string[] { "insertstyle", "appendstyle", "addimportrule" };

        private Dictionary<string, List<string>> parameters = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public CssUpdateCommand(string commandName, string styleName, string elementName)
        {
            CommandName = commandName ?? string.Empty;
            StyleName = styleName ?? string.Empty;
            ElementName = elementName ?? string.Empty;
            OneTime = Array.IndexOf(oneTimeCommands, CommandName.ToLower()) >= 0;
        }

        public string CommandName { get; private set; }
        public string StyleName { get; set; }
        public string ElementName { get; set; }
        public bool OneTime { get; set; }

        public void AddParam(string name, string value)
        {
            List<string> values;
            if (!parameters.TryGetValue(name, out values))
            {
                values = new List<string>();
                parameters.Add(name, values);
            }
            values.Add(value ?? string.Empty);
        }

        /// <summary>
        /// The first value of the parameter, or an empty string when it is missing.
        /// </summary>
        public string GetSParam(string name)
        {
            List<string> values;
            if (parameters.TryGetValue(name, out values) && values.Count > 0)
                return values[0];
            return string.Empty;
        }

        /// <summary>
        /// All values of the parameter, or null when it is missing.
        /// </summary>
        public string[] GetArrayParam(string name)
        {
            List<string> values;
            if (parameters.TryGetValue(name, out values))
                return values.ToArray();
            return null;
        }

        public bool isParamArray(string name)
        {
            List<string> values;
            return parameters.TryGetValue(name, out values) && values.Count > 1;
        }

        /// <summary>
        /// Reads the commands of an update file in their order; the attribute "onetime" overrides
        /// the default taken from the command name.
        /// </summary>
        public static List<CssUpdateCommand> LoadList(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            List<CssUpdateCommand> result = new List<CssUpdateCommand>();
            foreach (XmlElement node in doc.SelectNodes("/commands/command"))
            {
                CssUpdateCommand command = new CssUpdateCommand(node.GetAttribute("name"), node.GetAttribute("style"), node.GetAttribute("element"));
                string oneTime = node.GetAttribute("onetime").Trim().ToLower();
                if (oneTime != string.Empty)
                    command.OneTime = oneTime == "true" || oneTime == "1";
                foreach (XmlElement param in node.SelectNodes("param"))
                    command.AddParam(param.GetAttribute("name"), param.InnerText);
                result.Add(command);
            }
            return result;
        }

        public override string ToString()
        {
            return CommandName + "[" + StyleName + ":" + ElementName + "]";
        }
    }
}
