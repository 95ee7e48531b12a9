/*
 * Holds only public string constants. Because they are const, their values are copied into calling
 * assemblies at compile time, so changing one requires recompiling every user.
 */
namespace Quaretix.InShop.DataConnectors
{
    public class mon2kdbeInterprocess
    {
        public const string __START__ = "START"; //výchozí aktivita
        public const string __END__ = "END"; //konec, bez protoku

        /// <summary>
        /// Each value here equals the name without its C_ prefix.
        /// </summary>
        public const string C_OK = "OK";
        public const string C_ERROR = "ERROR";
        public const string C_OPEN_FILE = "OPEN_FILE";
        public const string C_REOPEN_FILE = "REOPEN_FILE";
        public const string C_FILE_TYPE_NONE = "FILE_TYPE_NONE";
        public const string C_FILE_TYPE_DAT = "FILE_TYPE_DAT";
        public const string C_FILE_TYPE_PRICEDAT = "FILE_TYPE_PRICEDAT";
        public const string C_CLOSE_PROCESS = "CLOSE_PROCESS";

        /// <summary>
        /// The values drop the leading C but keep the DAT_ prefix.
        /// </summary>
        public const string CDAT_IS_DATFILE = "DAT_IS_DATFILE";
        public const string CDAT_TRY_FIND_SECTIONS_BY_NAME = "DAT_TRY_FIND_SECTIONS_BY_NAME";
        public const string CDAT_GET_SECTION_BY_NAME = "DAT_GET_SECTION_BY_NAME";
        public const string CDAT_TRY_SET_VALUE = "DAT_TRY_SET_VALUE";
        public const string CDAT_SAVE = "DAT_SAVE";

        public const string CPRICEDAT_GET_COUNT = "PRICEDAT_GET_COUNT";
        /// <summary>
        /// The value omits GET_, unlike its constant name, so the value cannot be derived from the
        /// name.
        /// </summary>
        public const string CPRICEDAT_GET_SHORT_NAME = "PRICEDAT_SHORT_NAME";
    }
}
