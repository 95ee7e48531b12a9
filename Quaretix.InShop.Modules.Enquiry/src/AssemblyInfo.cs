using System.Diagnostics.CodeAnalysis;
using Quaretix.InShop.ZModuleInterface;
using System.Resources;

[assembly: SuppressMessage("Microsoft.Maintainability", "CA1501", Justification = "reviewer 27.11.2007")]
[assembly: SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "reviewer 27.11.2007")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Scope = "member", Target = "Quaretix.InShop.Modules.Enquiry.Enquiry.#CheckEnquiry(Quaretix.InShop.BusinessLayer.Language&)", Justification = "We need to return two values")]
