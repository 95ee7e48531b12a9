// Namespaces that the module's files only import and that nothing it uses declares; nothing of them is used, declaring
// them keeps the using lines valid.
namespace Interfaces { }
namespace WaitForm { }
namespace DbEngine { }
namespace SharedUtils { }
namespace Accounts { }
namespace Quaretix.InShop.DbEngine { }
namespace Quaretix.InShop.Codebooks { }
namespace Quaretix.Shared.ImageViewer { }
namespace Quaretix.Shared.LogicLayer { }
namespace Quaretix.InShop.Designer.Interfaces { }
namespace Quaretix.InShop.Designer.BusinessConfig { }
namespace Quaretix.InShop.Designer.Caching { }
namespace Quaretix.InShop.Designer.Configuration { }
namespace Quaretix.InShop.Designer.DynSql.POCO { }
namespace Quaretix.InShop.Designer.DynSqlLib { }
namespace Quaretix.InShop.Designer.GUI.Forms { }
namespace Quaretix.InShop.Designer.Images { }
namespace Quaretix.InShop.Designer.ImgViewer.Plugins { }
namespace Quaretix.InShop.Designer.Infrastructure { }
namespace Quaretix.InShop.Designer.LayoutModule { }
namespace Quaretix.InShop.Designer.Layouts { }
namespace Quaretix.InShop.Designer.Logging { }
namespace Quaretix.InShop.Designer.SharedUtils { }
namespace Quaretix.InShop.Designer.Modules.Common { }
namespace Quaretix.InShop.Designer.Modules.PropertyChangeScripts.ViewModels { }
