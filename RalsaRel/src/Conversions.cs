using System;

namespace RalsaRel
{
    /// <summary>
    /// The default transform type of the DataExchange client ("RalsaRel.Conversions"): the CSV/TXT import
    /// conversions that the import mapping calls by name. The transform objects of the InShop3 tables
    /// (IS3*) work over an instance of it.
    /// </summary>
    public class Conversions : CSVImportConversions
    {
        public Conversions(ZI3Context context) : base(context) { }
    }
}
