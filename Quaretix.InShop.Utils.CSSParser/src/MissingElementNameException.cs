using System;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// Thrown by parsing when a ":" in a rule has no property name before it.
    /// </summary>
    public class MissingElementNameException : Exception
    {
        public int Line { get; private set; }
        public int Column { get; private set; }

        public MissingElementNameException(int line, int column)
            : base(string.Format("Missing element name before ':' at line {0}, column {1}", line, column))
        {
            Line = line;
            Column = column;
        }
    }
}
