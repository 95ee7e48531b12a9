/*
 * Defines an ApplicationException subclass whose single constructor passes its message to the
 * base.
 */
using System;

namespace Quaretix.InShop.Modules.Statistics
{
    public class EUnknownReport : ApplicationException
    {
        public EUnknownReport(string message)
            : base(message)
        {
        }
    }
}
