/*
 * Walks the tree one path at a time from a root built in the constructor, keeping the branches
 * taken so far in CurrentPath. A caller starts a path, repeats CanStepIn, SelectBranch and StepIn,
 * and finally reports SetGain on the node reached, which climbs back toward the root.
 * RepeatLastPath records the current path's indexes so that later selections replay them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.ValleTra.Utils.Optimalization
{
    public class TreeWalker : ITreeNavigator
    {

        TreeNode _root;
        TreeWalkingOptions _options;

        /// <summary>
        /// Assigned only in RepeatLastPath and never cleared, so every later path replays its
        /// prefix before selecting freely.
        /// </summary>
        List<int> _followPath;

        public List<int> GetPathIndexes()
        {
            var pathIndexes = new List<int>();
            foreach (var branch in CurrentPath)
            {                
                pathIndexes.Add(branch.Index);
            }
            return pathIndexes;
        }

        public List<Branch> CurrentPath { get; } = new List<Branch>();

        public TreeWalker(int initBranchesCount, int preferredFirstBranches, TreeWalkingOptions options)            
        {
            _root = new TreeNode(initBranchesCount,preferredFirstBranches, options);
            _options = options;
        }

        public void StartNewPath()
        {
            CurrentPath.Clear();
        }

        public void RepeatLastPath()
        {
            _followPath = GetPathIndexes();
        }


        public TreeNode CurrentNode { get
            {
                if (CurrentPath.Count == 0)
                    return _root;
                var currentBranch = CurrentPath.Last();
                return currentBranch.EndNode;
            }
        }

        public Branch CurrentBranch { get
            {
                if (CurrentPath.Count == 0)
                    return null;
                var currentBranch = CurrentPath.Last();
                return currentBranch;
            }
        }

        public bool CanStepIn()
        {
            if (CurrentNode != null && CurrentNode?.OpenedBranchesCount > 0)
                return true;
            
                if (CurrentPath.Count > 0)
                return CurrentPath.Last().EndNode == null;
            return false;
        }

        public IBranch SelectBranch(int Index)
        {
            if (CurrentNode!=null)
            {
                return CurrentNode.Branches[Index];
            }
            throw new Exception("nelze vstoupit do zadne vetve.");
        }

        public IBranch SelectBranch()
        {
            if (CurrentNode != null)
            {
                Branch br = null;
                // Replays the recorded index at this depth while the path is shorter than the
                // record. An index past this node's branches falls back to the selector. Replayed
                // branches come from Branches, so they may already be closed.
                if (_followPath == null || _followPath.Count <= CurrentPath.Count)
                    br = CurrentNode.SelectBranch(_options);
                else
                {
                    int i = _followPath[CurrentPath.Count];
                    if (i >= CurrentNode.Branches.Count)
                    {
                        br = CurrentNode.SelectBranch(_options);
                    }
                    else
                    {
                        br = CurrentNode.Branches[i];
                    }
                }
                if (br!=null)
                    return br;                                                
            }
            throw new Exception("nelze vstoupit do zadne dalsi vetve.");
        }

        public void StepIn(IBranch branch, object Data)
        {
            // Stepping into the branch already at the end of the path is ignored, so it is neither
            // counted again nor added twice.
            if (CurrentPath.Count>0)
            if (CurrentPath[CurrentPath.Count-1]==branch)
                {
                    return;
                }
            
            branch.StepIn(Data);
            // Branches of other IBranch types are stepped into but not recorded in the path.
            if (branch is Branch)
                this.CurrentPath.Add(branch as Branch);                  
        }

        public void StepIn(IBranch branch, int branchesCount, int preferredBranchesCount)
        {
            if (CurrentPath.Count > 0)
                if (CurrentPath[CurrentPath.Count - 1] == branch)
                {
                    return;
                }

            branch.StepIn(branchesCount,preferredBranchesCount);
            if (branch is Branch)
                this.CurrentPath.Add(branch as Branch);                  
        }


        /// <summary>
        /// The gain is set on the current node and climbs through its parent branches for as long
        /// as it raises each value.
        /// </summary>
        public void SetGain(float gain)
        {
            CurrentNode.SetGain(gain);
        }
    }
}
