using System;

namespace NorteMex
{
    /// <summary>
    /// View change event arguments
    /// </summary>
    public class ViewEventArgs : EventArgs
    {
        private int viewIndex;
        private int viewLength;

        /// <summary>
        /// Event position
        /// </summary>
        public int ViewIndex { get { return viewIndex; } }
        /// <summary>
        /// Number of records requested
        /// </summary>
        public int ViewLength { get { return viewLength; } }
        /// <summary>
        /// Constructor
        /// Enter View Change Parameters
        /// </summary>
        public ViewEventArgs(int viewIndex, int viewLength)
        {
            // Values are stored as given; nothing checks that the index or length is non-negative
            // or within the data.
            this.viewIndex = viewIndex;
            this.viewLength = viewLength;
        }
    }
}
