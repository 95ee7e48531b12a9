using System;
using System.IO;
using System.Security.Principal;

namespace Quaretix.Utils
{
   /// <summary>
   /// Udaje o bezicim procesu; metody Ex* nevyhazuji vyjimky, pri chybe vraci prazdny retezec.
   /// </summary>
   public static class ProcessInfo
   {
      /// <summary>
      /// Ucet, pod kterym bezi aktualni proces (DOMENA\uzivatel tam, kde ho system dava).
      /// </summary>
      public static string ExGetUserNameByCurrentProcess()
      {
         try
         {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
               if (!string.IsNullOrEmpty(identity.Name))
                  return identity.Name;
         }
         catch
         {
         }
         try
         {
            return Environment.UserName;
         }
         catch
         {
            return string.Empty;
         }
      }

      /// <summary>
      /// Uplna cesta ke spustenemu programu aktualniho procesu.
      /// </summary>
      public static string ExGetCurrentProcessFileName()
      {
         try
         {
            return Path.GetFullPath(Environment.GetCommandLineArgs()[0]);
         }
         catch
         {
            return string.Empty;
         }
      }
   }
}
