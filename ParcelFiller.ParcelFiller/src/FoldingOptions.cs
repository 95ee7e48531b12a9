using System.Linq;
using Quaretix.ValleTra.Utils.Optimalization;

namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// Defines options used when folding the parcel
    /// </summary>
    public class FoldingOptions
    {
        /// <summary>
        /// Gets or sets method of folding the parcel. Default is the null
        /// </summary>
        public EnumFillingMethod? Method { get; set; }
        /// <summary>
        /// Gets or sets value with number of spaces between boxes
        /// defines minimal distance between boxes for which the probe is not considered as colliding
        /// </summary>
        public float SpacesBetweenPacking { get; set; } = 0;
        /// <summary>
        /// Makes folding deterministic. Points to list of the decisions to use
        /// </summary>
        public DecisionList MakeDecisions;

        /// <summary>
        /// Gets or sets flag indicating that the folding will be executed by using random variations
        /// </summary>
        public bool UseVariations = false;

        /// <summary>
        /// Gets or sets  flag indicating that tree navigator will be used to produce variations
        /// </summary>
        public bool UseTreeNavigator = false;

        /// <summary>
        /// Gets or sets  value with walking options of tree navigator  to use in process
        /// </summary>
        public TreeWalkingOptions TreeWalkingOptions = new TreeWalkingOptions();
        /// <summary>
        /// Gets or sets value indicating that the distance from init point is important otherwise random number is used
        /// </summary>
        public bool UseDistanceFromInitPoint = false;
        /// <summary>
        /// Gets or sets flag indicating that random number has probability uniformly  distributed
        /// The probability of successful test is 0.5 always
        /// </summary>
        public bool UniformProbabilityDistribution = false;
        /// <summary>
        /// Gets or sets flag indicating that empty spaces in parcel will be found and used
        /// </summary>
        public bool FindEmptySpaces = false;
        /// <summary>
        /// Gets or sets flag indicating that process tries to find correct point by using quadrants idea
        /// </summary>
        public bool UseQuadrants = false;
        /// <summary>
        /// Gets or sets flag indicating that we try to identify points not accessible for a box
        /// The points that are blocked by neighbours are eliminated from the list of points to use
        /// </summary>
        public bool EliminateInaccessiblePoints = false;
        /// <summary>
        /// Gets or sets Point Elimination Frequency - after how many boxes are packed will be free points verified.
        /// if 0 points are not eliminated on each packet packing 
        /// </summary>
        public int PointsEliminationFrequency = 3;
        /// <summary>
        /// Gets or sets flag indicating that the x and y axis of the packet will be used preferably
        /// </summary>
        public bool PreferXYAxis = true;
        /// <summary>
        /// Gets or sets Maximum count of point to be tested if not zero otherwise all
        /// </summary>
        public int MaxCount = 0;
        /// <summary>
        /// Packing is done from correct and upper corner at same time
        /// </summary>
        internal bool StartFromTwoCorners = false;
        /// <summary>
        /// Packing is done from correct and upper corner and point switching is used to move between them for orientation reduction purposes
        /// </summary>
        internal bool UsePointsSwitching = false;

        /// <summary>
        /// Initializes new instance of options
        /// </summary>
        public FoldingOptions()
        {

        }

        /// <summary>
        /// Copies options to new instance
        /// </summary>
        /// <param name="source">source with options to copy</param>
        public FoldingOptions(FoldingOptions source)
        {
            // TreeWalkingOptions is shared by reference with the source.
            this.Method = source.Method;
            this.UseTreeNavigator = source.UseTreeNavigator;
            this.TreeWalkingOptions = source.TreeWalkingOptions;
            this.UniformProbabilityDistribution = source.UniformProbabilityDistribution;
            this.SpacesBetweenPacking = source.SpacesBetweenPacking;
            this.UseVariations = source.UseVariations;
            this.UseQuadrants = source.UseQuadrants;
            this.UseDistanceFromInitPoint = source.UseDistanceFromInitPoint;
            this.PointsEliminationFrequency = source.PointsEliminationFrequency;
            this.EliminateInaccessiblePoints = source.EliminateInaccessiblePoints;
            this.MaxCount = source.MaxCount;
            this.PreferXYAxis = source.PreferXYAxis;
            this.StartFromTwoCorners = source.StartFromTwoCorners;
            this.FindEmptySpaces = source.FindEmptySpaces;
            this.UsePointsSwitching = source.UsePointsSwitching;
            // The decision list and navigator are shared by reference, not duplicated, so both
            // options objects see the same instances.
            this.MakeDecisions = source.MakeDecisions;
            this.TreeNavigator = source.TreeNavigator;
        }
        /// <summary>
        /// Checks if two options are equal
        /// </summary>
        /// <param name="source">source to test</param>
        /// <param name="withDecisions">flag indicating that the decisions must be same too</param>
        public bool Equals(FoldingOptions source, bool withDecisions)
        {
            bool retval;
            // The comparison covers the same fields the copy constructor copies.
            retval = this.Method == source.Method && 
                     this.SpacesBetweenPacking == source.SpacesBetweenPacking &&
                     this.UseVariations == source.UseVariations &&
                     this.UseQuadrants == source.UseQuadrants &&
                     this.UseDistanceFromInitPoint == source.UseDistanceFromInitPoint &&
                     this.PointsEliminationFrequency == source.PointsEliminationFrequency &&
                     this.EliminateInaccessiblePoints == source.EliminateInaccessiblePoints &&
                     this.MaxCount == source.MaxCount &&
                     this.PreferXYAxis == source.PreferXYAxis &&
                     this.StartFromTwoCorners == source.StartFromTwoCorners &&
                     this.FindEmptySpaces == source.FindEmptySpaces &&
                     this.UsePointsSwitching == source.UsePointsSwitching &&
                     this.UseTreeNavigator == source.UseTreeNavigator &&
                     this.UniformProbabilityDistribution == source.UniformProbabilityDistribution &&
                     (!this.UseTreeNavigator || sameWalkingOptions(this.TreeWalkingOptions, source.TreeWalkingOptions));
            if (withDecisions)
                retval = retval && this.MakeDecisions == source.MakeDecisions;
            return retval;
        }

        // Walking options are compared by their values, so separately made options with the same
        // settings count as equal.
        private static bool sameWalkingOptions(TreeWalkingOptions a, TreeWalkingOptions b)
        {
            if (a == null || b == null)
                return a == b;
            return a.Alpha == b.Alpha && a.Beta == b.Beta && a.UnknownValueReplaceWithMax == b.UnknownValueReplaceWithMax &&
                   a.Selector == b.Selector;
        }

        /// <summary>
        /// Gets or sets tree navigator giving navigation method for decisions
        /// </summary>
        public ITreeNavigator TreeNavigator;
    }
}
