using System.Drawing;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Window structures the resizable picture list reads from the messages it handles.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// WM_GETMINMAXINFO's limits of a window's size and position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct MINMAXINFO
        {
            public Point reserved;
            public Size maxSize;
            public Point maxPosition;
            public Size minTrackSize;
            public Size maxTrackSize;
        }
    }
}
