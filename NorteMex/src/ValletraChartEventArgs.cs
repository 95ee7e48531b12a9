using System;

namespace NorteMex {

    /// <summary>
    /// Arguments of ViewChanged event.
    /// </summary>
    public class ViewEventArgs : EventArgs {
        /// <summary>
        /// Origin of view.
        /// </summary>
        public readonly int ViewIndex;
        /// <summary>
        /// Length of view.
        /// </summary>
        public readonly int ViewLength;
        /// <summary>
        /// Arguments of ViewChanged event.
        /// </summary>
        /// <param name="_ViewIndex"></param>
        /// <param name="_ViewLength"></param>
        public ViewEventArgs(int _ViewIndex, int _ViewLength){
            // Snapshot of the clamped view that has just been applied.
            ViewIndex = _ViewIndex;
            ViewLength = _ViewLength;
        }
    }

    /// <summary>
    /// Raised for each X caption. A handler may replace caption, and the chart uses the new text;
    /// field is the X column name.
    /// </summary>
    public class GetXCaptionEventArgs : EventArgs {

        public readonly string field;

        public string caption { set; get; }
        
        public GetXCaptionEventArgs(string _field, string _caption) {
            field = _field;
            caption = _caption;
        }
    }
}
