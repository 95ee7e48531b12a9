/*
 * Holds the XML log written for one import or export run: a header, a data-provider message
 * section and one section per transformation, with flags that report whether any section has
 * warnings or errors. XmlSerializer reads and writes the whole object. LoadHeader instead reads
 * forward through the file to the first /LogProtocol/Header element and deserializes only that
 * element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using GotDotNet.XPath;
using System.Xml;

namespace Quaretix.InShop.DataConnectors.Log.File
{
    /// <summary>
    /// Represents log protocol.
    /// </summary>
    [XmlRoot]
    public sealed class LogProtocol
    {
        /// <summary>
        /// Backing fields for the three serialized sections; the constructor fills all three, so a
        /// new protocol never has a null section.
        /// </summary>
        private Header _header;
        private List<TransformSection> _transformSection;
        private DataProviderSection _dataProviderSection;

        /// <summary>
        /// Load log protocol's header
        /// </summary>
        /// <param name="fileName">Full file name to log file</param>
        /// <returns>Header or null</returns>
        public static Header LoadHeader(string fileName)
        {
            // Any failure, such as a missing file, malformed XML or a header that does not
            // deserialize, is written to the console and turned into a null result instead of an
            // exception.
            try
            {
                // The reader moves forward through the document and stops only at nodes that match
                // the header path, so the other sections are never materialized.
                using (XPathReader xreader = new XPathReader(fileName, "/LogProtocol/Header"))
                {
                    // Move to root element
                    xreader.MoveToContent();

                    // The loop body returns on its first match, so only the first Header element
                    // is used.
                    while (xreader.ReadUntilMatch(false))
                    {
                        // The matched element is cut out as its own XML fragment, so a serializer
                        // for Header alone can read it.
                        string data = xreader.ReadOuterXml();
                        StringReader sr = new StringReader(data);
                        XmlSerializer ser = new XmlSerializer(typeof(Header));
                        Header result = (Header)ser.Deserialize(sr);
                        return result;
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
                return null;
            }

            // Reached when the file has no Header element at that path.
            return null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogProtocol()
        {
            // Callers such as LogManager.Start set header fields right after construction, so the
            // sections must exist here.
            this.Header = new Header();
            this.DataProviderSection = new DataProviderSection();
            this.TransformSection = new List<TransformSection>();
        }

        /// <summary>
        /// Header section
        /// </summary>
        [XmlElement]
        public Header Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
            }
        }

        /// <summary>
        /// DataProvider section
        /// </summary>
        [XmlElement]
        public DataProviderSection DataProviderSection
        {
            get
            {
                return _dataProviderSection;
            }
            set
            {
                _dataProviderSection = value;
            }
        }

        /// <summary>
        /// Transformation section
        /// </summary>
        [XmlArray]
        public List<TransformSection> TransformSection
        {
            get
            {
                return _transformSection;
            }
            set
            {
                _transformSection = value;
            }
        }

        /// <summary>
        /// Has warnings
        /// </summary>
        [XmlIgnore]
        public bool HasWarnings
        {
            get
            {
                // The data-provider section is checked first and ends the search early; the result
                // is computed on every read and is not serialized.
                if (_dataProviderSection.HasWarnings)
                {
                    return true;
                }

                // Each transform section is read through its MessageSection view, and the first
                // one with a warning ends the loop.
                foreach (MessageSection messageSection in _transformSection)
                {
                    if (messageSection.HasWarnings)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Has errors
        /// </summary>
        [XmlIgnore]
        public bool HasErrors
        {
            get
            {
                if (_dataProviderSection.HasErrors)
                {
                    return true;
                }

                // Same scan as HasWarnings, but for error messages. LogManager.Finish uses this to
                // downgrade a Success result.
                foreach (MessageSection messageSection in _transformSection)
                {
                    if (messageSection.HasErrors)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
