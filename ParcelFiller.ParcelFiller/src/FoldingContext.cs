/*
 * Produces the next boolean or axis choice for folding and appends each choice, in call order, to
 * Decisions. A call takes its value from the first source that applies: the replay list
 * Options.MakeDecisions, then the tree navigator, then a random draw when UseVariations is set,
 * and otherwise a default. Each call first hands the previously selected branch to the navigator's
 * StepIn, and FinishDecisions does this once more after the last choice.
 */
using System;
using ParcelFiller.ParcelInterfaces;
using Quaretix.ValleTra.Utils.Optimalization;

namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// Context for folding
    /// </summary>
    public class FoldingContext
    {
        /// <summary>
        /// Gets or sets options used when folding box corners
        /// </summary>
        public FoldingOptions Options;

        /// <summary>
        /// Makes folding deterministic. Points to list of the decisions to use
        /// </summary>
        public DecisionList Decisions;

        /// <summary>
        /// Gets or sets flag indicating that at least two packets overlap for up to 1cm
        /// </summary>
        public bool IsOverlapWarning { get; set; }

        public IPlacedBox affectedPacket;

        /// <summary>
        /// Gets or sets number of attempt of the placing the packet
        /// </summary>
        public int PlacePacketAttempt = 0;

        public int CollisionCheckCount = 0;
        public int DistanceComparisionCount = 0;
        public int InBoxCheckCount = 0;

        /// <summary>
        /// Initializes new instance of folding context
        /// </summary>
        /// <param name="options"></param>
        /// <param name="decisions"></param>
        public FoldingContext(FoldingOptions options, DecisionList decisions)
        {
            // A navigator given in the options is used as is; otherwise one is created on the
            // first decision if UseTreeNavigator is set.
            this.Options = options;
            this.Decisions = decisions;
            _TreeNavigator = options?.TreeNavigator;
        }

        private ITreeNavigator _TreeNavigator;
        /// <summary>
        /// Gets value of tree navigator to use in process
        /// </summary>
        public ITreeNavigator TreeNavigator
        {
            get
            {
                return _TreeNavigator;
            }
        }

        /// <summary>
        /// Branch the navigator selected for an earlier decision; it is assigned only from the
        /// navigator, so it is non-null only when a navigator exists.
        /// </summary>
        private IBranch _currentTreeBranch;
        internal bool GetNextBoolDecisionValue(int probability, DecisionType type)
        {
            var dec = GetNextBoolDecision(probability, type);
            return dec.UsedBoolValue;
        }
        internal BoolDecision GetNextBoolDecision(int probability,  DecisionType type)
        {
            BoolDecision bd = null;
            bool retval = false;
            
            // Created lazily for two-branch choices, where branch index 0 means false and 1 means
            // true.
            if (Options.UseTreeNavigator && _TreeNavigator == null)
                _TreeNavigator = new TreeWalker(2, 0, Options.TreeWalkingOptions);
            if (_currentTreeBranch != null && _TreeNavigator!=null)
            {
                // The branch picked on the previous call goes to StepIn with the branch count of
                // this choice, before a new branch is selected.
                _TreeNavigator.StepIn(_currentTreeBranch,2, 0);
            }
            //--- branch decisions are validated - process every validated one...
            if (Options.MakeDecisions != null && Options.MakeDecisions.IsNext(type))
            {
                // Replay path: IsNext has confirmed the next recorded entry has this type, and on
                // a type mismatch it moves its index to the end, so replay stops for all later
                // calls. The validation state and packet and point names are copied over.
                retval = Options.MakeDecisions.getNextBool();
                Decisions.AddBool(retval, type, Options.MakeDecisions.CurrentDecision.IsValidated);
                bd = Decisions[Decisions.Count - 1] as BoolDecision;
                bd.PacketName = Options.MakeDecisions.CurrentDecision.PacketName;
                bd.PointName = Options.MakeDecisions.CurrentDecision.PointName;
                if(_TreeNavigator!=null)   
                {
                    int i = 0;
                    if (retval == true)
                        i = 1;
                    // Selecting branch 0 or 1 to match the replayed value keeps the navigator's
                    // path in step with the replayed decisions.
                    _currentTreeBranch = _TreeNavigator.SelectBranch(i);
                }
            }
            else if (Options.UseTreeNavigator)
            {
                // Branch index 1 gives true; any other index leaves the default false.
                _currentTreeBranch = _TreeNavigator.SelectBranch();
                if (_currentTreeBranch.Index == 1)
                    retval = true;
                Decisions.AddBool(retval, type);
                bd = Decisions[Decisions.Count - 1] as BoolDecision;
            }
            //--- when variations are used we generate random decision
            else if (Options.UseVariations)
            {
                int p = probability;
                if (Options.UniformProbabilityDistribution)
                    p = 50;
                retval = Decisions.AddRandomBool(p, type);
                bd = Decisions[Decisions.Count - 1] as BoolDecision;
            }
            //--- use default value when no decision was made
            else
            {
                Decisions.AddBool(retval, type);
                bd = Decisions[Decisions.Count - 1] as BoolDecision;
            }
           return bd;

        }
        internal Axis GetNextAxisDecisionValue(Axis defAxis, DecisionType type)
        {
            var dec = GetNextAxisDecision(defAxis, type);
            return dec.UsedAxis;

        }
        internal AxisDecision GetNextAxisDecision(Axis defAxis, DecisionType type)
        {
            AxisDecision ad = null;
            Axis retval = defAxis;
            // The extra StepIn and TreeWalker argument is 2 when PreferXYAxis is set, else 0; axis
            // choices have three branches.
            int p = 0;
            if (Options.PreferXYAxis)
                p = 2;
            if (Options.UseTreeNavigator && _TreeNavigator == null)
            {
                _TreeNavigator = new TreeWalker(3, p, Options.TreeWalkingOptions);
            }
            if (_currentTreeBranch != null && _TreeNavigator != null)
            {
                _TreeNavigator.StepIn(_currentTreeBranch, 3, p);
            }
            // The navigator and random draw are reached only inside this check, so with
            // UseTreeNavigator alone and an empty or null replay list the default axis is used.
            if (Options.UseVariations || (Options.MakeDecisions != null && Options.MakeDecisions.Count > 0))
            {
                //--- process all decisions that that are validated
                //    first we use branches
                if (Options.MakeDecisions != null && Options.MakeDecisions.IsNext(type))
                {
                    retval = Options.MakeDecisions.getNextAxis();
                    Decisions.AddAxis(retval, type, Options.MakeDecisions.CurrentDecision.IsValidated);
                    ad = Decisions[Decisions.Count - 1] as AxisDecision;
                    ad.PacketName = Options.MakeDecisions.CurrentDecision.PacketName;
                    ad.PointName = Options.MakeDecisions.CurrentDecision.PointName;
                }
                else if (Options.UseTreeNavigator)
                {
                    _currentTreeBranch = _TreeNavigator.SelectBranch();
                    // The branch index is cast straight to Axis, so branch order follows the
                    // enum's numeric values.
                    retval = (Axis)_currentTreeBranch.Index;
                    Decisions.AddAxis(retval, type);
                    ad = Decisions[Decisions.Count - 1] as AxisDecision;

                }
                else if (Options.UseVariations)
                {
                    // With PreferXYAxis a draw of 0..99 gives X below 45, Y for 45..90 and XYZ
                    // above 90; otherwise each value from X to XYZ is equally likely.
                    retval = Decisions.AddRandomAxis(type, Options.PreferXYAxis);
                    ad = Decisions[Decisions.Count - 1] as AxisDecision;
                }
            }
            // Reached when no source produced a decision; recording the default means each call
            // appends exactly one entry.
            if (ad == null)
            {
                Decisions.AddAxis(defAxis, type);
                ad = Decisions[Decisions.Count - 1] as AxisDecision;

            }
            return ad;
        }

        /// <summary>
        /// Passes the last selected branch to StepIn with zero branches; does nothing if no
        /// navigator branch was ever chosen.
        /// </summary>
        internal void FinishDecisions()
        {
            if (_currentTreeBranch != null)
                _TreeNavigator.StepIn(_currentTreeBranch, 0);
        }
    }
}
