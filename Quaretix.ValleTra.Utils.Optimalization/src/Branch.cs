/*
 * Represents one edge leaving a TreeNode. It holds the edge's selection weight and the node it
 * leads to, which is created on the first StepIn with branch counts from the OnFirstTimeSelected
 * handler or from the caller. Closing travels upward: a closed end node closes this branch, which
 * tells its start node, which may close in turn. Value changes travel the same way, and sibling
 * weights are recomputed before the start node's value is raised.
 */
using System;

namespace Quaretix.ValleTra.Utils.Optimalization
{
    public class Branch : IBranch

    {

        TreeNode _StartNode;

        bool _IsClosed;

        int _selectedCount = 0;
        bool _isPreferred = false;
        int _Index;
        TreeWalkingOptions _options;
        float _Weight = 1;

        public Branch(TreeNode startNode, int index, bool isPreferred)
        {
            _StartNode = startNode;
            _options = startNode.Options;                        
            _Index = index;
            _isPreferred = isPreferred;
            // Preferred branches count double. For example, 3 branches with 1 preferred give a
            // divisor of 3 + 1 = 4, so the preferred branch gets 2/4 = 0.5 and each other branch
            // gets 1/4 = 0.25, which sum to 1.
            var addWeight = 1.0f;
            if (isPreferred) addWeight = 2.0f;            
            if (startNode.BranchesCount > 0)
                _Weight = addWeight / (startNode.BranchesCount + startNode.PreferredBranchesCount);
        }

        public TreeWalkingOptions Options { get => _options;  }


        public int Index { get => _Index;  }
        public object Data { get; set; }
        public float Weight { get => _Weight; set => _Weight = value; }
        public TreeNode EndNode { get; set; }

        public event EventHandler<BranchSelectedEventArgs> OnFirstTimeSelected;

        public void StepIn(object Data)
        {
            _selectedCount++;
            // Only the first step creates the end node. An attached handler supplies both counts;
            // otherwise an int Data is taken as the branch count with none preferred, and any
            // other Data yields a leaf.
            if (EndNode == null)
            {
                int countBranches=0;
                int countPreferred=0;
                if (OnFirstTimeSelected!=null)
                {
                    BranchSelectedEventArgs args = new BranchSelectedEventArgs();                    
                    args.Data = Data;
                    OnFirstTimeSelected?.Invoke(this,args);                    
                    countBranches = args.BranchesCount;
                    countPreferred = args.PreferredBranchesCount;

                } else
                if (Data is int)
                {
                    countBranches = (int)Data;
                }
                EndNode = new TreeNode(this, countBranches,countPreferred);
            } 
            
            // A leaf closes at once. Stepping in again is harmless because the IsClosed setter
            // ignores an unchanged value.
            if (EndNode.IsLeaf)
                EndNode.IsClosed = true;
        }

        public void StepIn(int branchesCount, int preferredBranchesCount)
        {
            _selectedCount++;
            if (EndNode == null)
            {
                if (OnFirstTimeSelected != null)
                {
                    BranchSelectedEventArgs args = new BranchSelectedEventArgs();
                    // This overload has no data parameter, so the handler receives the branch's
                    // own Data property, and the handler's counts replace the ones passed in.
                    args.Data = Data;
                    OnFirstTimeSelected?.Invoke(this, args);
                    branchesCount = args.BranchesCount;
                    preferredBranchesCount = args.PreferredBranchesCount;

                }                
                EndNode = new TreeNode(this, branchesCount, preferredBranchesCount);
            }

            if (EndNode.IsLeaf)
                EndNode.IsClosed = true;
        }

        public void SetClosed()
        {
            IsClosed = true;
        }

        public bool IsClosed {
            get { return _IsClosed; }
            set {
                // Only a change to true is reported, so each closing is counted once by the start
                // node.
                if (_IsClosed!=value)
                {
                    _IsClosed = value;
                    if (value) _StartNode.BranchWasClosed();
                }
            }
        }

        public bool WasSelected { get => _selectedCount>0; }

        internal void EndNodeWasClosed()
        {
            IsClosed = true;
        }

        internal void EndNodeValueUpdated()
        {
            // Weights are refreshed before the end node's value is passed up as the start node's
            // gain.
            UpdateWeight();
            if (EndNode != null)            
                if (EndNode.Value.HasValue)
                    _StartNode.SetGain(EndNode.Value.Value);            
        }

        /// <summary>
        /// Sets each branch at the start node, closed ones included, to its value divided by a
        /// total. In that total, a branch without a value counts as the known average, or as the
        /// maximum under UnknownValueReplaceWithMax, multiplied by Beta. In average mode with Beta
        /// 0.9, values 4 and 2 plus one unknown give a total of 6 + 3 × 0.9 = 8.7 and weights of
        /// about 0.46, 0.23 and 0.34.
        /// </summary>
        private void UpdateWeight()
        {
            float sumGain = 0;
            // Starts at 0, so if all known values are negative, the maximum used for unknown
            // branches is 0.
            float maxValue = 0;
            int unknownCnt = 0;
            int knownCnt = 0;
            foreach (var branch in _StartNode.Branches)
            {
                if (branch.EndNode!=null)
                {
                    if (branch.EndNode.Value.HasValue)
                    {
                        knownCnt++;
                        var gain = branch.EndNode.Value.Value;
                        if (gain>maxValue) maxValue = gain;
                        sumGain += gain;
                    } else
                        unknownCnt++;
                } else
                    unknownCnt++;
            }
            var avgValue = 0.0f;
            if (_options.UnknownValueReplaceWithMax)
            {                
                sumGain += unknownCnt * maxValue * _options.Beta;
            } else {
                if (knownCnt > 0) avgValue = sumGain / knownCnt;
                sumGain += unknownCnt * avgValue * _options.Beta;
            }

            foreach (var branch in _StartNode.Branches)
            {
                var gain = avgValue;
                if (_options.UnknownValueReplaceWithMax)
                    gain = maxValue;
                if (branch.EndNode != null)
                {
                    if (branch.EndNode.Value.HasValue)
                        gain = branch.EndNode.Value.Value;
                }

                if (sumGain != 0)
                    branch.Weight = gain / sumGain;
            }
        }
    }
}
