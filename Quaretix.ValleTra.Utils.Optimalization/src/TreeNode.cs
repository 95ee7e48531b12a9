/*
 * Holds one node of the search tree: its outgoing branches, a list of still-open branches sorted
 * by descending weight, and a value learned from gains. A node closes when all its branches close,
 * and closing propagates to the parent branch and upward. Gains enter through SetGain and climb
 * through each parent branch, which reweights its siblings before raising the next node's value.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.ValleTra.Utils.Optimalization
{
    public class TreeNode
    {

        int _ClosedBranchesCount = 0;
        int _BranchesCount=0;
        int _PreferredBranchesCount = 0;
        bool _IsClosed;


        public List<Branch> Branches { get; set; } = new List<Branch>();
        Branch _ParentBranch;
        float? _Value;

        TreeWalkingOptions _options;
        List<Branch> _openedBranches;

        public TreeNode(int branchesCount, int preferredBranchesCount, TreeWalkingOptions options)
        {
            // The root is never marked as a leaf, even when it is created with zero branches.
            IsLeaf = false;
            _BranchesCount = branchesCount;
            _PreferredBranchesCount = preferredBranchesCount;
            _options = options;
            initBranches(branchesCount);
        }

        public TreeNode(Branch parent, int branchesCount, int preferredBranchesCount)
        {
            IsLeaf = branchesCount == 0;
            _ParentBranch = parent;
            _BranchesCount = branchesCount;
            _PreferredBranchesCount = preferredBranchesCount;
            _options = parent.Options;
            initBranches(branchesCount);
        }

        public TreeWalkingOptions Options { get => _options;  }

        private void initBranches(int branchesCount)
        {
            for (int i = 0; i < branchesCount; i++)
            {
                // The first PreferredBranchesCount indexes are preferred and get double the
                // initial weight.
                bool preffered = i < _PreferredBranchesCount;
                Branch branch = new Branch(this, i,preffered);
                Branches.Add(branch);
            }
            _openedBranches = fillOpenedBranches();
        }

        public bool IsLeaf { get; private set; }

        public int BranchesCount { get => _BranchesCount; }
        public int PreferredBranchesCount { get => _PreferredBranchesCount; }
        public int OpenedBranchesCount { get => _BranchesCount - _ClosedBranchesCount;  }


        public bool IsClosed { get => _IsClosed;
            internal set
            {
                if (_IsClosed != value)
                {
                    _IsClosed = value;
                    // The parent branch is notified before the open list is rebuilt. The root has
                    // no parent, so the cascade stops there.
                    if (_IsClosed && _ParentBranch!=null)
                        _ParentBranch.EndNodeWasClosed();                    
                    if (value)
                    {
                        _openedBranches = fillOpenedBranches();
                    }
                }
            }
        }

        public IBranchSelector BranchSelector { get; set; }

        public List<Branch> OpenedBranches { get => _openedBranches; }

        /// <summary>
        /// UpdateWeight changes weights without re-sorting, so the order here is refreshed only
        /// when this list is rebuilt after a closing.
        /// </summary>
        private List<Branch> fillOpenedBranches()
        {
            var list = Branches.FindAll(item => !item.IsClosed);
            list.Sort(compareByWeight);
            return list;
        }

        private static int compareByWeight(IBranch item1, IBranch item2)
        {
            return -item1.Weight.CompareTo(item2.Weight);
        }

        public Branch ParentBranch { get => _ParentBranch;  }

        public float? Value { get => _Value;  }

        public void BranchWasClosed()
        {
            _ClosedBranchesCount++;
            // Once every branch is closed, the node closes itself and then clears the open list.
            if (_ClosedBranchesCount >= Branches.Count)
            {
                IsClosed = true;
                _openedBranches.Clear();
            }
            else
            {
                _openedBranches = fillOpenedBranches();
                // Rescales the remaining weights to sum to 1. For example, closing the 0.5 branch
                // of 0.5, 0.25 and 0.25 turns the other two into 0.5 each.
                RenormalizeOpenedBranches();
            }
            
        }

        private void RenormalizeOpenedBranches()
        {
            var sum = 0.0f;
            foreach (Branch branch in _openedBranches)
            {
                sum += branch.Weight;
            }
            if (sum == 0f)
                return;
            foreach (Branch branch in _openedBranches)
            {
                branch.Weight /= sum;
            }
        }

        public Branch SelectBranch(TreeWalkingOptions options)
        {                        
            if (OpenedBranches.Count == 0)                            
                throw new InvalidOperationException("There is not any opened branch, anymore.");
            
            // An options selector wins over this node's own BranchSelector, and both win over the
            // shared default selector.
            IBranchSelector selector;
            if (options!=null && options.Selector!=null)
                selector = options.Selector;
            else if (BranchSelector != null)
            {
                selector = BranchSelector;
                var branch = (Branch)BranchSelector.SelectBranch(OpenedBranches);
            }
            else
                selector = WeightRandomSelector.DefaultSelector;

            return  (Branch)selector.SelectBranch(OpenedBranches);                        
        }

        /// <summary>
        /// The first gain sets the value; later gains only raise it, by Alpha times the difference.
        /// For example, value 2, gain 6 and Alpha 0.5 give a new value of 4. A gain that does not
        /// raise the value stops here and is not passed to the parent branch.
        /// </summary>
        internal void SetGain(float gain)
        {
            var updatePerent = true;
            if (!_Value.HasValue)
                _Value = gain;
            else
            {
                var diff = gain - _Value.Value;
                if (diff > 0)
                {
                    _Value += diff * _options.Alpha;
                }
                else updatePerent = false;
            }
            if (_ParentBranch != null & updatePerent)
                _ParentBranch.EndNodeValueUpdated();
        }

    }
}
