/*
 * Reports facts about the Windows machine: memory, CPU and free disk space through WMI queries,
 * and Windows and Internet Explorer versions from the registry. The WMI members read only the
 * first result object and throw InvalidOperationException when the query returns nothing. The
 * registry members return an empty string when the key or value is absent. SupportedSQLExpress
 * turns the Windows version into a SQLExpressEdition.
 */
using System;
using System.Management;
using System.Security.Principal;
using Microsoft.Win32;

namespace Quaretix.Utils
{
   public class SystemInfo
   {
      /// <summary>
      /// The numeric values order the editions from oldest to newest, with 0 for none.
      /// </summary>
      public enum SQLExpressEdition { UNSUPPORTED = 0, E2014 = 1, E2016 = 2, E2017 = 3, E2019 = 4 };

      public static ulong PhysicalMemory
      {
         get
         {
            SelectQuery memquery = new SelectQuery("Win32_OperatingSystem");
            // Returning from inside the loop still disposes both the object and the searcher;
            // TotalVisibleMemorySize is reported by WMI in kilobytes.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(memquery))
               foreach (ManagementObject mo in searcher.Get())
                  using (mo)
                     return (ulong)mo["TotalVisibleMemorySize"];
            throw new InvalidOperationException("Couldn't get physical memory size.");
         }
      }

      public static uint CPUSpeed
      {
         get
         {
            SelectQuery query = new SelectQuery("Win32_Processor");
            // Only the first processor object is read, so other CPUs are ignored; WMI gives the
            // speed in MHz.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
               foreach (ManagementObject mo in searcher.Get())
                  using (mo)
                     return (uint)mo["CurrentClockSpeed"];
            throw new InvalidOperationException("Couldn't get Cpu speed");
         }

      }

      public static string CPU
      {
         get
         {
            SelectQuery query = new SelectQuery("Win32_Processor");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
               foreach (ManagementObject mo in searcher.Get())
                  using (mo)
                     return ((string)mo["Name"]).Trim();
            throw new InvalidOperationException("Couldn't get Cpu information!");
         }
      }

      public static ulong FreeSpace(char disk)
      {
         // The letter check also keeps the drive argument from altering the WQL text: 'C' queries
         // DeviceID 'C:', and the result is in bytes.
         if (!char.IsLetter(disk)) throw new InvalidOperationException("Couldn't get free space");
         SelectQuery query = new SelectQuery(String.Format("SELECT * FROM Win32_LogicalDisk WHERE DeviceID = '{0}:'", disk));
         using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            foreach (ManagementObject mo in searcher.Get())
               using (mo)
                  return (ulong)mo["FreeSpace"];
         throw new InvalidOperationException("Couldn't get free space");
      }

      public static string IEVersion
      {
         get
         {
            string result = string.Empty;
            RegistryKey registryKey;
            // An absent key or value leaves the empty string; a present value is cast to string.
            registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");
            if (registryKey != null)
            {
               object o = registryKey.GetValue("Version", null);
               if (o != null) result = (string)o;
               registryKey.Close();
            }
            return result;
         }
      }

      public static string MicrosoftCurrentVersion
      {
         get
         {
            string result = string.Empty;
            RegistryKey registryKey;
            // Holds a dotted major.minor string such as "6.3", which SupportedSQLExpress splits.
            registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion"); 
            if (registryKey != null)
            {
               object o = registryKey.GetValue("CurrentVersion", null);
               if (o != null) result = (string)o;
               registryKey.Close();
            }
            return result;
         }
      }

      public static string MicrosoftReleaseId
      {
         get
         {
            string result = string.Empty;
            RegistryKey registryKey;
            // Read from the same key; empty when ReleaseId is absent, which SupportedSQLExpress
            // uses to tell 6.x systems apart.
            registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
            if (registryKey != null)
            {
               object o = registryKey.GetValue("ReleaseId", null);
               if (o != null) result = (string)o;
               registryKey.Close();
            }
            return result;
         }
      }

      public static SQLExpressEdition SupportedSQLExpress()
      {
         try
         {
            // A version without a dot, or with non-numeric parts, throws here and the catch turns
            // that into UNSUPPORTED; an empty CurrentVersion fails the same way.
            string[] version = MicrosoftCurrentVersion.Split('.');
            int v0 = int.Parse(version[0]);
            int v1 = int.Parse(version[1]);
            switch (v0)
            {
               case 3:
               case 4:
               case 5:
                  return SQLExpressEdition.UNSUPPORTED;
               case 6:
                  if (v1 == 0) return SQLExpressEdition.UNSUPPORTED; // Windows Vista, 2008
                  if (v1 == 1) return SQLExpressEdition.E2014;  // Windows 7, 2008R2
                  if (v1 == 2) return SQLExpressEdition.E2017; // Windows 8
                  // Reached for any other minor version: "6.3" gives E2017 with no ReleaseId and
                  // E2019 with one.
                  if (string.IsNullOrEmpty(MicrosoftReleaseId)) return SQLExpressEdition.E2017; // Windows 8.1
                  return SQLExpressEdition.E2019;
               // Major 10, and any unlisted major such as 7, maps to E2019.
               case 10:
                  return SQLExpressEdition.E2019;
               default:
                  return SQLExpressEdition.E2019;
            }
         }
         catch
         {
            return SQLExpressEdition.UNSUPPORTED;
         }
      }
   }
}
