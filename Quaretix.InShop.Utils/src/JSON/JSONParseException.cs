using System;

namespace Quaretix.InShop.Utils.JSON
{
    /// <summary>
    /// Represents exception that can occur when parsing JSON structure. This is mainly system exception. 
    /// It doesnt intended to handle local JSON problems such as invalid syntax. It is used mainly for 
    /// structure type and integrity coherence reasons.
    /// </summary>
    public class JSONParseException : Exception
    {
        /// <summary>
        /// Exception representing JSON parse error
        /// </summary>
        /// <param name="message"></param>
        public JSONParseException(String message) : base(message) { }
    }
}
