/*
 * Declares the contracts the tree walk is built on: a branch that can be stepped into and closed,
 * a selector that picks one branch from a set, and a navigator that walks a path from the root.
 * TreeWalker implements the navigator, Branch implements the branch, and WeightRandomSelector
 * implements the selector.
 */
using System;
namespace Quaretix.ValleTra.Utils.Optimalization
{
    public interface IBranch
    {
        int Index { get;  }
       
        /// <summary>
        /// váha větve. 0-1
        /// </summary>
        float Weight { get; }
        
        object Data { get; set; }

        void StepIn(object Data);
        void StepIn(int branchesCount, int preferredBranchesCount);
        event EventHandler<BranchSelectedEventArgs> OnFirstTimeSelected;
        void SetClosed();
    }

    public interface IBranchSelector
    {
        IBranch SelectBranch(System.Collections.Generic.IEnumerable<IBranch> branches);
    }

    public interface ITreeNavigator
    {
        void StartNewPath();
        bool CanStepIn();
        IBranch SelectBranch();
        IBranch SelectBranch(int Index);
        void StepIn(IBranch branch, object data);
        void StepIn(IBranch branch, int branchesCount, int preferredBranchesCount);
    }
}
