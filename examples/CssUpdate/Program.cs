using System;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.Utils.CSSParser;

namespace CssUpdate
{
    /// <summary>
    /// Usage: CssUpdate.exe file.css "command;style=SEL;element=PROP;param=value;..." ...
    /// Each argument after the file is one update command: its name, then ";"-separated
    /// key=value pairs. style, element and onetime set the command's target; every other key is a
    /// parameter, and a key repeated makes an array parameter. The updated stylesheet goes to
    /// standard output, the batch result to standard error.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CssUpdate.exe file.css \"command;style=SEL;element=PROP;key=value\" ...");
                return 2;
            }

            List<CssUpdateCommand> commands = new List<CssUpdateCommand>();
            for (int i = 1; i < args.Length; i++)
                commands.Add(ParseCommand(args[i]));

            // the same settings the Designer's batch update uses
            CSSParser parser = new CSSParser();
            parser.SplitMoreSelectors = false;
            parser.OneRowStyle = true;
            parser.InnerText = File.ReadAllText(args[0]);

            BatchUpdateCommandResult result = parser.ProcessCssUpdatesByList(commands);
            Console.Write(parser.InnerText);
            Console.Out.Flush();
            Console.Error.WriteLine("result: " + result.Result + ", affected items: " + result.AffectedItems);
            foreach (string remark in result.Remarks)
                Console.Error.WriteLine("  " + remark);
            return result.Result ? 0 : 1;
        }

        private static CssUpdateCommand ParseCommand(string text)
        {
            string[] parts = text.Split(';');
            string style = string.Empty, element = string.Empty, oneTime = null;
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq < 0) continue;
                string key = parts[i].Substring(0, eq).Trim(), value = parts[i].Substring(eq + 1);
                switch (key.ToLower())
                {
                    case "style": style = value; break;
                    case "element": element = value; break;
                    case "onetime": oneTime = value.Trim().ToLower(); break;
                    default: parameters.Add(new KeyValuePair<string, string>(key, value)); break;
                }
            }
            CssUpdateCommand command = new CssUpdateCommand(parts[0].Trim(), style, element);
            if (oneTime != null) command.OneTime = oneTime == "true" || oneTime == "1";
            foreach (KeyValuePair<string, string> p in parameters)
                command.AddParam(p.Key, p.Value);
            return command;
        }
    }
}
