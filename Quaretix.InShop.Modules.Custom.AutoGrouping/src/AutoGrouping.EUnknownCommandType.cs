/*
 * Declares an exception type with no message or data of its own.
 */
using System;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    public class EUnknownCommandType : Exception
    {
        public EUnknownCommandType() { }
    }

}
