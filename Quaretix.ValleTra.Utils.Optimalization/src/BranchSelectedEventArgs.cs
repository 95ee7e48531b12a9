/*
 * Carries data to an OnFirstTimeSelected handler and returns from it the branch and
 * preferred-branch counts for the new end node.
 */
using System;

namespace Quaretix.ValleTra.Utils.Optimalization
{
    public class BranchSelectedEventArgs : EventArgs
    {
        public int BranchesCount { get; set; }
        public int PreferredBranchesCount { get; set; }
        public object Data { get; set; }

        public IBranchSelector BranchSelector { get; set; }
    }
}
