// Namespaces that the setup pages and the image viewer only import and that nothing here declares: the SQL Server
// Management Objects' sub-namespaces (the stand-in in stubs/SqlManagementObjects has SmoApplication only) and three of
// the suite's own.
namespace Microsoft.SqlServer.Management.Smo.RegSvrEnum { }
namespace Microsoft.SqlServer.Management.Sdk.Sfc { }
namespace Microsoft.SqlServer.Management.Common { }
namespace Quaretix.InShop.Shared.Core { }
namespace Quaretix.InShop.Types { }
namespace Quaretix.InShop.Designer.BusinessLayer { }
