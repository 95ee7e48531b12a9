/*
 * Holds the state of one search-engine feed export and persists it as a single status XML element.
 * The start time, result and difference-export flag are attributes. A finish attribute appears
 * only when the export is finished, and the message is the element's inner text. ExportXmlAsync
 * writes these objects with Save, and Load reads a saved file back into the same properties.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Quaretix.InShop.DataExchange.SearchEngines
{
    /// <summary>
    /// Stav exportu XML pro vyhledavace zbozi, ulozeny v souboru (robots/.../_currentStatus.xml pri behu,
    /// _lastStatus.xml po dokonceni): zacatek, konec, vysledek, rozdilovy/uplny export a hlaseni.
    /// </summary>
    public class SearchEnginesExportStatus
    {
        public SearchEnginesExportStatus()
        {
            // New objects start with result Unknown until the exporter sets a real outcome.
            Result = EnumFinishState.Unknown;
        }

        /// <summary>
        /// Stav ze souboru; s load se soubor hned nacte.
        /// </summary>
        public SearchEnginesExportStatus(string fileName, bool load)
            : this()
        {
            // With load false, the file is only remembered, and it need not exist until Save is
            // called.
            FileName = fileName;
            if (load)
                Load();
        }

        public string FileName { get; set; }

        public DateTime DateStarted { get; set; }

        public DateTime DateFinished { get; set; }

        public bool IsFinished { get; set; }

        public EnumFinishState Result { get; set; }

        /// <summary>
        /// Export jen zmen od posledniho uplneho exportu.
        /// </summary>
        public bool DifExport { get; set; }

        public string Message { get; set; }

        public string GetMessage()
        {
            return Message;
        }

        public void Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileName);
            XmlElement root = doc.DocumentElement;
            // Times are read and written in Local mode, matching the local DateTime.Now values
            // that the exporter stores.
            DateStarted = XmlConvert.ToDateTime(root.GetAttribute("started"), XmlDateTimeSerializationMode.Local);
            if (root.HasAttribute("finished"))
                DateFinished = XmlConvert.ToDateTime(root.GetAttribute("finished"), XmlDateTimeSerializationMode.Local);
            // IsFinished is derived from the presence of the finished attribute, which ToXml
            // writes only for finished exports, so the two always agree after a round trip.
            IsFinished = root.HasAttribute("finished");
            // Enum.Parse throws on a missing or unknown result name, so a status file written with
            // a different set of states fails to load.
            Result = (EnumFinishState)Enum.Parse(typeof(EnumFinishState), root.GetAttribute("result"));
            DifExport = XmlConvert.ToBoolean(root.GetAttribute("difExport"));
            // A file saved with an empty message has no text node and loads as an empty string,
            // not null.
            Message = root.InnerText;
        }

        public void Save()
        {
            // Creates the target directory first so that the first save into a new directory
            // succeeds; existing files are replaced as a whole.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllText(FileName, ToXml());
        }

        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("status");
            doc.AppendChild(root);
            root.SetAttribute("started", XmlConvert.ToString(DateStarted, XmlDateTimeSerializationMode.Local));
            if (IsFinished)
                root.SetAttribute("finished", XmlConvert.ToString(DateFinished, XmlDateTimeSerializationMode.Local));
            root.SetAttribute("result", Result.ToString());
            root.SetAttribute("difExport", XmlConvert.ToString(DifExport));
            // Null and empty messages are both omitted.
            if (!string.IsNullOrEmpty(Message))
                root.InnerText = Message;
            return doc.OuterXml;
        }
    }
}
