/*
 * Bit flags for Windows registry key access rights (REGSAM). Members can be OR-ed, and WOW64_64Key
 * or WOW64_32Key chooses the registry view a key opens in.
 */
using Microsoft.Win32;
using System.Security.Principal;
namespace Quaretix.InShop.Designer.Read64bitRegistryFrom32bitApp
{
    public enum RegSAM
    {
        QueryValue = 0x0001,
        SetValue = 0x0002,
        CreateSubKey = 0x0004,
        EnumerateSubKeys = 0x0008,
        Notify = 0x0010,
        CreateLink = 0x0020,
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        WOW64_Res = 0x0300,
        Read = 0x00020000 | QueryValue | EnumerateSubKeys | Notify,
        Write = 0x00020000 | SetValue | CreateSubKey,
        Execute = Read,
        AllAccess = 0xf003f,
    }


}
