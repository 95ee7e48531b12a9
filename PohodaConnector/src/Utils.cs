/*
 * Enumerations for the choices an import or export configuration makes: which source field
 * supplies a product name or description, how products are requested, and which customer address
 * is read or written.
 */
namespace Quaretix.InShop.PohodaConnectors {
    public enum ProductImportNameFrom {
        Name = 0,
        ShortName = 1,
        Text = 2
    }

    public enum ProductImportDescriptionFrom {
        Description = 0,
        EnhancedDescription = 1,
        Note = 2
    }

    public enum ProductImportRequestTypes {
        ByInternetFlag = 0,
        ByStockName = 1,
        ByUserFilter = 2,
        // only products without a source request; needs no request value
        OnlyNotExistsSource = 3
    }

    public enum CustomerImportExportAddressFromTo {
        ContactAddress = 0,
        InvoiceAddress = 1
    }
}
