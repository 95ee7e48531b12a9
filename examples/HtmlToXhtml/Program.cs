using System;
using System.IO;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;
using Quaretix.InShop.Modules.HtmlParser.Parser;

namespace HtmlToXhtml
{
    /// <summary>
    /// Usage: HtmlToXhtml.exe file.html [xpath]
    /// Prints the file converted to XHTML, then, for an XPath such as
    /// "/html/body/ul/li[@class='on']", one line with the text of each selected node.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: HtmlToXhtml.exe file.html [xpath]");
                return 2;
            }
            string html = File.ReadAllText(args[0]);

            Console.WriteLine(new HtmlParser().HtmlToXhtml(html, false));

            if (args.Length > 1)
            {
                HtmlDocument document = new HtmlParser().parse(html);
                HtmlNodeList nodes = document.SelectNodes(args[1]);
                Console.WriteLine("-- " + nodes.Count + " node(s) for " + args[1]);
                foreach (HtmlNode node in nodes)
                    Console.WriteLine(node.innerText);
            }
            return 0;
        }
    }
}
