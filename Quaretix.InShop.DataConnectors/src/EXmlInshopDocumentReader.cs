using System;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Exception thrown in import.
    /// </summary>
    public class EXmlInshopDocumentReader : Exception
    {

        /// <summary>
        /// Public field a handler can set; it is false unless set.
        /// </summary>
        public bool breakOnError = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="EXmlInshopDocumentReader"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public EXmlInshopDocumentReader(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EXmlInshopDocumentReader"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public EXmlInshopDocumentReader(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EXmlInshopDocumentReader"/> class.
        /// </summary>
        public EXmlInshopDocumentReader()
            : base()
        { }
    }
}
