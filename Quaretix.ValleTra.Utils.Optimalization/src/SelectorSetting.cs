/*
 * Chooses how WeightRandomSelector picks a branch. BestWeight is the chance, as a fraction, of
 * picking among the top-weighted branches in BESTORRANDOM mode.
 */
namespace Quaretix.ValleTra.Utils.Optimalization
{
    public enum BranchSelectionMethod
    {
        TAKEFIRST,
        RANDOM,
        BESTORRANDOM,
        BYWEIGHT
    }

    public class SelectorSetting
    {
        public BranchSelectionMethod Method { get; set; } = BranchSelectionMethod.RANDOM;
        public float BestWeight { get; set; } = 0.2f;   
        
        public SelectorSetting()
        {
        }
    }
}
