using System;
using System.Web;
using System.Security.Cryptography;

namespace Quaretix.InShop.ShopManager
{
    /*
     * exceptions needed for anti forgery token control
     * */
    class ESystemCheckConfigError : Exception
    {
        /// <summary>
        /// Thrown when the system check configuration is invalid.
        /// </summary>
        public ESystemCheckConfigError(string message) : base(message) { }
    }

    /// <summary>
    /// The exception that is thrown when an anti forgery token check mismatch occurs.
    /// </summary>
    class EAntiForgeryTokenCheckMismatch : Exception
    {
        public EAntiForgeryTokenCheckMismatch()
        {
        }


        public EAntiForgeryTokenCheckMismatch(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when an anti forgery token is missing.
    /// </summary>
    class EAntiForgeryTokenMissing : Exception
    {
        public EAntiForgeryTokenMissing()
        {
        }


        public EAntiForgeryTokenMissing(string message)
            : base(message)
        {
        }
    }
}
