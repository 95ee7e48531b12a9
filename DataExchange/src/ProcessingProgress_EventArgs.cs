/*
 * Carries the sender's progress value at the moment FireProgress raised the event.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public class ProcessingProgress_EventArgs:EventArgs
    {
        public int Progress;

        public ProcessingProgress_EventArgs(int Progress)
        {
            this.Progress = Progress;
        }
    }
}
