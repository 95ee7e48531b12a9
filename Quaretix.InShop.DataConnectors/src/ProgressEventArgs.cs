using System;
using System.ComponentModel;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Třída argumentů události Progress
    /// </summary>
    public class ProgressEventArgs : ProgressChangedEventArgs
    {
        /// <summary>
        /// Slouží pro zrušení výpočtu.
        /// </summary>
        public bool Cancel = false;

        /// <summary>
        /// Maximální počet počítaných položek
        /// </summary>
        public int MaxCount = 0;

        /// <summary>
        /// Konstruktor třídy argumentů události Progress
        /// </summary>
        public ProgressEventArgs(int position, int maxCount, object UserState) : base(position, UserState)
        {
            // Position and UserState go to ProgressChangedEventArgs; Cancel lets a handler ask the
            // sender to stop.
            MaxCount = maxCount;
        }
    }
}
