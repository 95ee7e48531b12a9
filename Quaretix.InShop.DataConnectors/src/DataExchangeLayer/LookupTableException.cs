/*
 * Carries the LookupSqlTable definition involved in a lookup failure, so a handler can inspect it
 * alongside the message and any inner exception.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    public class LookupTableException : Exception {

        public LookupSqlTable LookupParameters;

        public LookupTableException(string message, LookupSqlTable lookupParameters) : base(message) {
            LookupParameters = lookupParameters;
        }

        public LookupTableException(string message, LookupSqlTable lookupParameters, Exception innerException) : base(message, innerException) {
            LookupParameters = lookupParameters;
        }
    }
}
