/*
 * Anything carrying a settable user text identifier string.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public interface IUserTextContainer
    {
        String UserTextID { get; set; }
    }
}
