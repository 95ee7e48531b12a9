/*
 * Picks one branch from a list by taking the first, choosing uniformly at random, using
 * best-or-random, or choosing in proportion to weight, as set by a SelectorSetting. TreeNode
 * passes its open branches sorted by descending weight. The default instance, in RANDOM mode, is
 * used when no other selector is set.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.ValleTra.Utils.Optimalization
{
    /// <summary>
    /// predpoklada list radi podle setridenych vah, od nejvetsi nejvetsi po nejmensi
    /// </summary>
    public class WeightRandomSelector : IBranchSelector
    {
        /// <summary>
        /// Shared by all nodes without their own selector, so its Random instance is shared as
        /// well.
        /// </summary>
        static WeightRandomSelector _Default = new WeightRandomSelector(null);

        private SelectorSetting _setting;
        System.Random _random = new Random();

        public WeightRandomSelector(SelectorSetting setting)
        {
            _setting = setting;
            if (setting == null)
                _setting = new SelectorSetting();
        }

        internal static WeightRandomSelector DefaultSelector =>_Default;
        

        public IBranch SelectBranch(IEnumerable<IBranch> branches)
        {
            List<IBranch> list = null;
            // A node's List<Branch> is not a List<IBranch>, so it is copied, and the node's own
            // list is not re-sorted here.
            if (branches is List<IBranch>)
                list = (List<IBranch>)branches;
            else
                list = new List<IBranch>(branches);
            
            return selectBranch(list);
        }



        private IBranch selectBranch(List<IBranch> branches)
        {
            switch (_setting.Method)
            {
                case BranchSelectionMethod.TAKEFIRST:
                    return branches[0];
                case BranchSelectionMethod.RANDOM:
                    return selectRandom(branches);
                case BranchSelectionMethod.BYWEIGHT:
                    return selectByWeight(branches);
                case BranchSelectionMethod.BESTORRANDOM:
                    return selectBestOrRandom(branches);
                default:
                    return selectByWeight(branches);
            }
        }


        private IBranch selectRandom(List<IBranch> branches)
        {
            var val = _random.Next(branches.Count);
            return branches[val];
        }

        private IBranch selectBestOrRandom(List<IBranch> branches)
        {
            // Relies on the list being sorted, taking the first weight as the best. With
            // BestWeight 0.2 the threshold is 20, so draws 0 to 20 pick among the best branches.
            // Other draws pick among lighter branches when BestWeight exceeds 0.5, and among all
            // branches otherwise.
            var bestWeight = branches[0].Weight;
            var bestBranches = branches.FindAll(branch => branch.Weight == bestWeight);
            var weightInt = (int)Math.Round(_setting.BestWeight * 100);
            
            if (_random.Next(100) <= weightInt || bestBranches.Count == branches.Count)
            {                                
                return selectRandom(bestBranches);
            }
            else if (_setting.BestWeight > 0.5)
            {
                var others = branches.FindAll(branch => branch.Weight < bestWeight);
                return selectRandom(others);
            } else 
                return selectRandom(branches);                
        }

        private IBranch selectByWeight(List<IBranch> branches)
        {
            branches.Sort(compareByWeight);

            // Draws a number from 0 to 999 and returns the first branch whose running weight ×
            // 1000 exceeds it. For example, weights 0.5, 0.3 and 0.2 with a draw of 650 give
            // running totals of 500 and then 800, so the second branch is chosen. If the weights
            // sum below 1 and no total exceeds the draw, the heaviest branch is returned.
            int sum = _random.Next(1000);
            var accWeight = 0.0f;
            for (int i = 0; i < branches.Count; i++)
            {
                accWeight += branches[i].Weight * 1000;
                if (accWeight > sum)
                {
                    return branches[i];
                }
            }
            return branches[0];
        }

        private static int compareByWeight(IBranch item1, IBranch item2)
        {
            return -item1.Weight.CompareTo(item2.Weight);
        }


    }


}
