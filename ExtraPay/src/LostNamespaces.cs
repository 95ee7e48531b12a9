// Namespace that the module class only imports; nothing of it is used, declaring it keeps the using line valid.
namespace Quaretix.InShop.Designer.Buttons { }
