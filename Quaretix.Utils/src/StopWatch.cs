/*
 * Times an interval with the Windows high-resolution performance counter. Start records the
 * frequency and counter, Stop records the counter, and Duration divides the tick difference by the
 * frequency to give seconds.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Quaretix.Utils
{
   public class StopWatch
   {
      private long m_Start;
      private long m_Finish;

      private long m_Frequency;

      [DllImport("kernel32.dll")]
      [SuppressUnmanagedCodeSecurity]
      private static extern short QueryPerformanceCounter(
        ref long x);

      [DllImport("kernel32.dll")]
      [SuppressUnmanagedCodeSecurity]
      private static extern short QueryPerformanceFrequency(
        ref long x);

      public StopWatch()
      {
         Reset();
      }

      public void Start()
      {
         QueryPerformanceFrequency(ref m_Frequency);
         QueryPerformanceCounter(ref m_Start);
      }

      public void Stop()
      {
         QueryPerformanceCounter(ref m_Finish);
      }

      public void Reset()
      {
         m_Start = 0;
         m_Finish = 0;

         // A nonzero frequency keeps Duration at 0 after Reset, rather than NaN from 0/0.
         m_Frequency = Int32.MaxValue;
      }

      public double Duration
      {
         get
         {
            // For example, 3,000,000 ticks at 10,000,000 per second gives 0.3.
            return ((double)(m_Finish - m_Start)) / ((double)m_Frequency);
         }
      }

      public void WarmUp()
      {
         Start();
         Stop();
      }
   }

}
