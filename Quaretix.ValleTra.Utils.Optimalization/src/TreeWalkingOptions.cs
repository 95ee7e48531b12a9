/*
 * Holds shared tuning for a walk: Alpha scales value increases, Beta discounts unknown branch
 * values, and Selector overrides node selectors.
 */
namespace Quaretix.ValleTra.Utils.Optimalization
{
    public class TreeWalkingOptions
    {
        
        public float Alpha { get; set; } = 0.5f;
        public float Beta { get; internal set; } = 0.9f;



        public TreeWalkingOptions()
        {
        }

        public IBranchSelector Selector { get; set; }
        public bool UnknownValueReplaceWithMax { get; set; }
    }
}
