/*
 * Declares user32.dll entry points for registering window message IDs and for bringing a window to
 * the foreground.
 */
using System;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.DataExchange
{
   public class Win32API
   {

      [DllImport("user32.dll")]
      public static extern Int32 RegisterWindowMessage(String msgString);
      [DllImport("user32.Dll")]
      public static extern bool SetForegroundWindow(IntPtr hWnd);
   }
}
