using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("InShop Manager")]
[assembly: AssemblyDescription("Quaretix InShop Manager (Designer)")]
[assembly: AssemblyCompany("Quaretix")]
[assembly: AssemblyProduct("InShop Manager")]
[assembly: ComVisible(false)]

// major.minor.build se musi shodovat s verzi konfigurace business vrstvy (BusinessConfig/*.xml,
// BusinessCore.CheckConfigVersion) a s verzi databaze, kterou zaklada installdb.sql (Database/Shop/APP_Version.sql,
// InshopInstaller.CheckVersion); od 4.7.10 ma databaze klic osobnich udaju a Designer se pta na jeho heslo
[assembly: AssemblyVersion("4.7.10.0")]
[assembly: AssemblyFileVersion("4.7.10.0")]
