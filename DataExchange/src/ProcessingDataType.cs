/*
 * Flags the data groups a processing object covers (catalogue, customers, orders, or an unknown
 * kind) and adds an optional mode for each exchange direction. The shorter constructors chain to
 * the full one, so NotKnown defaults to false and both modes default to null, meaning no mode was
 * given. ProcessingEntity stores this value as its protected data type.
 */
namespace Quaretix.InShop.DataExchange
{
    public struct ProcessingDataType
    {
        public bool Catalogue;
        public bool Customers;
        public bool Orders;
        public bool NotKnown;
        public ExchMode? DownloadMode;
        public ExchMode? UploadMode;

        public ProcessingDataType(bool Catalogue, bool Customers, bool Orders)
            : this(Catalogue, Customers, Orders, false, null, null)
        {
        }

        public ProcessingDataType(bool Catalogue, bool Customers, bool Orders, bool NotKnown)
            : this(Catalogue, Customers, Orders, NotKnown, null, null)
        {
        }

        public ProcessingDataType(bool Catalogue,bool Customers,bool Orders,bool NotKnown, ExchMode? DownloadMode, ExchMode? UploadMode)
	    {
            this.Catalogue = Catalogue;
            this.Customers = Customers;
            this.Orders = Orders;
            this.NotKnown = NotKnown;
            this.DownloadMode = DownloadMode;
            this.UploadMode = UploadMode;
	    }
    }
}
