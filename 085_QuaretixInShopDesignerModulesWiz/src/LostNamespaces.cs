// The wizard pages of the data protection (namespace ...WizardModule.DataProtection) are not built yet; Interfaces.cs
// imports their namespace.
namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection { }
