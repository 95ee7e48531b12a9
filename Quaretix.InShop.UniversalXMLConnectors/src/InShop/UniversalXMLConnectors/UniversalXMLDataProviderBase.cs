/*
 * Provides the shared base for the universal XML data provider: Select and Update overloads that
 * only report Failed, a request generator that runs an XSLT to write a request XML file, and a
 * small append-only debug log writer. Subclasses override Select and Update and call
 * TransformRequestStylesheet once for each query parameter before calling that parameter's
 * bindings. The debug logger is independent of the provider and is handed a full file path by its
 * creator.
 */
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Quaretix.InShop.UniversalXMLConnectors
{
    public class UniversalXMLDataProviderBase : DataProvider
    {
        protected UniversalXMLDataProviderBase(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
        }

        public override void Select(Channel channel)
        {
            // Failure is reported through the completed event with a Failed state, not through the
            // failed event, so a subclass that does not override this method still finishes
            // without an exception.
            States result = States.Failed;
            OnSelectCompleted(new EventArgs<States>(result));
        }

        public override void Update(Channel channel)
        {
            States result = States.Failed;
            OnUpdateCompleted(new EventArgs<States>(result));
        }

        /// <summary>
        /// Does nothing when "&lt;fileName&gt;.xslt" is missing from templatePath; otherwise writes
        /// "&lt;fileName&gt;.xml" to requestPath, transforming an empty document with the extension
        /// object available as "xslExtension".
        /// </summary>
        public void TransformRequestStylesheet(string templatePath, string fileName, string requestPath)
        {
            // For example, fileName "orders" looks for "orders.xslt" here and, if it is found,
            // writes "orders.xml" into requestPath.
            string xsltPath = Path.Combine(templatePath, string.Format("{0}.xslt", fileName));
            if (File.Exists(xsltPath))
            {
                debugMessage(string.Format("starting TransformRequestStylesheet, fileName='{0}'", fileName));
                XsltArgumentList parameters = new XsltArgumentList();
                // A fresh extension object is built for every call from the current configuration
                // and relation database, so no state is carried over between requests.
                UniversalXMLXslExtension xslExtension = new UniversalXMLXslExtension(this.Configuration, base.RelationDatabase);
                parameters.AddExtensionObject("xslExtension", xslExtension);

                XslCompiledTransform transform = new XslCompiledTransform();
                using (FileStream stream = new FileStream(xsltPath, FileMode.Open, FileAccess.Read))
                {
                    using (XmlReader reader = XmlReader.Create(stream))
                    {
                        // Script and the document() function are enabled, and the URL resolver
                        // lets the stylesheet read outside files.
                        transform.Load(reader, new XsltSettings(true, true), new XmlUrlResolver());
                        string outputPath = Path.Combine(requestPath, string.Format("{0}.xml", fileName));
                        // The writer creates the file, replacing any earlier request of the same
                        // name.
                        using (XmlWriter writer = XmlWriter.Create(outputPath))
                        {
                            transform.Transform(new XmlDocument().CreateNavigator(), parameters, writer);
                        }
                        // The backup is taken after the writer has been disposed, so the copied
                        // file holds the complete output.
                        LogManager.BackupFile(BackupFolder.Miscellaneously, outputPath);
                        debugMessage(string.Format("Vygenerovan pozadavek jako soubor '{0}'", outputPath));
                        LogManager.DataProviderMessage(MessageType.Info, string.Format("Vygenerovan požadavek jako soubor {0}.",outputPath));
                    }
                }
            }
        }

        /// <summary>
        /// Appends timestamped lines, opening and closing the file for every line, and creates the
        /// directory if it has been removed.
        /// </summary>
        public class DebugLogger
        {
            private string _fileName;
            private string _dir;

            public DebugLogger(string fileName)
            {
                _fileName = fileName;
                _dir = Path.GetDirectoryName(_fileName);
            }

            public void Write(string line)
            {
                string dir = Path.GetDirectoryName(_fileName);
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

                // "yyy" writes a year of at least three digits, so four-digit years come out
                // unchanged.
                string text = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff") + " - " + line;
                // Opening with append set to true keeps the earlier lines, and the using block
                // releases the file after each line.
                using (StreamWriter sw = new StreamWriter(_fileName, true))
                {
                    sw.WriteLine(text);
                }
            }

            public void LogError(string line, Exception e)
            {
                // The exception text follows the line directly with no separator, so "failed" and
                // "System.IO.IOException: ..." become "failedSystem.IO.IOException: ...".
                string text = line;
                text += e.ToString();
                Write(text);
            }
        }
    }
}
