/*
 * Runs ping.exe once against a host and reads its text output. True means the reply showed no
 * packet loss, and the average round-trip time is returned when it can be found and parsed.
 */
using System;
using System.Diagnostics;

namespace Quaretix.Utils
{
   public class Ping
   {
      public static bool DoPing(string host, out int averageRoundTripTime)
      {
         averageRoundTripTime = -1;
         // Refuses empty hosts, hosts starting with '-' and any containing a space, tab or quote,
         // so the host stays a single argument.
         if (string.IsNullOrEmpty(host) || host.StartsWith("-") || host.IndexOfAny(new char[] { ' ', '\t', '"' }) > -1) return false;
         ProcessStartInfo psInfo = new ProcessStartInfo("ping.exe", host + ((char)32) + "-n 1");
         psInfo.WindowStyle = ProcessWindowStyle.Hidden;
         psInfo.CreateNoWindow = true;
         psInfo.RedirectStandardOutput = true;
         psInfo.UseShellExecute = false;
         Process ping = new Process();
         ping.StartInfo = psInfo;
         try
         {
            ping.Start();
         }
         catch (System.ComponentModel.Win32Exception)
         {
            // ping.exe neni k dispozici (jiny system nez Windows): stroj se bere jako nedostupny
            return false;
         }
         string s = ping.StandardOutput.ReadToEnd();
         ping.WaitForExit();
         if (s.IndexOf("%),") == -1) return false;

         if (s.IndexOf(" 0%),") > -1) 
         {
            int index = s.LastIndexOf(" = ");
            if (index > -1)
            {
               // Takes the text after the last " = " minus its final character, trims it and
               // removes "ms": a tail " = 12ms\r\n" gives 12. A failed parse yields 0, and the
               // method still returns true.
               string strAvgTime = s.Substring(index + 3, s.Length - index - 4).Trim().Replace("ms","");
               int.TryParse(strAvgTime, out averageRoundTripTime);
            }
         }
         else return false;

         return true;
      }
   }
}
