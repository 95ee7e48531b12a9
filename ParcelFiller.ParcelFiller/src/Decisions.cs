using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// Represents single decision
    /// </summary>
    public abstract class Decision
    {
        /// <summary>
        /// Gets or sets type of a decision
        /// </summary>
        public DecisionType Type { get; protected set; }

        /// <summary>
        /// Gets or sets flag indicating that the decision was validated
        /// </summary>
        public bool? IsValidated { get; set; }
        /// <summary>
        /// gets value indicating  of the decision needs to be tested for validity
        /// </summary>
        public bool NeedValidation
        {
            // A null value means the decision has not been tested yet; false means it was tested
            // and rejected.
            get { return !IsValidated.HasValue; }
        }
        /// <summary>
        /// gets flag indicating that the decision was already validated
        /// </summary>
        public bool IsUsable
        {
            // Only a decision validated as true is usable; both null and false give false here.
            get { return IsValidated.HasValue && IsValidated.Value; }
        }

        public string PointName { get; internal set; }
        public string PacketName { get; internal set; }
    }

    /// <summary>
    /// Represents decision that is boolean type
    /// </summary>
    public class BoolDecision : Decision
    {
        /// <summary>
        /// Gets value to use in process
        /// </summary>
        public bool UsedBoolValue { get; private set; }

        /// <summary>
        /// Initializes new instance of decision
        /// </summary>
        /// <param name="value">Value of decision</param>
        /// <param name="type">Decision type</param>
        public BoolDecision(bool value, DecisionType type)
        {
            UsedBoolValue = value;
            this.Type = type;
        }
        /// <summary>
        /// Sets new bool value
        /// </summary>
        /// <param name="value">new value to set</param>
        /// <param name="validated">flag indicating that the decision was validated</param>
        public void SetBoolValue(bool value, bool validated)
        {
            UsedBoolValue = value;
            IsValidated = validated;
        }
        /// <summary>
        /// Creates string representation 
        /// </summary>
        public override string ToString()
        {
            // The text form is the value as 1 or 0, then + or - when validated, or ? for an
            // unvalidated orientation decision.
            string s = UsedBoolValue ? "1" : "0";
            if (IsValidated.HasValue)
            {
                if (IsValidated.Value)
                    s += "+";
                else
                    s += "-";
            }
            else if (Type == DecisionType.Orientation)
                s += "?";

            // OnCant decisions are printed without the type prefix to keep the list short.
            if (Type != DecisionType.OnCant)
                s = Type.ToString() + "-" + s;

            return s;
        }
    }

    /// <summary>
    /// Represents decision that has value of Orientation type
    /// </summary>
    public class AxisDecision : Decision
    {
        /// <summary>
        /// Gets value of decision to use in process
        /// </summary>
        public Axis UsedAxis { get; private set; }

        /// <summary>
        /// Initializes new instance of decision
        /// </summary>
        /// <param name="axis">Initial axis to set</param>
        /// <param name="type">Decision type</param>
        public AxisDecision(Axis axis, DecisionType type)
        {
            UsedAxis = axis;
            this.Type = type;
        }
        /// <summary>
        /// Creates string representation
        /// </summary>
        public override string ToString()
        {
            // Same suffix rules as the bool decision, but the type name is never prefixed.
            string s = UsedAxis.ToString();
            if (IsValidated.HasValue)
            {
                if (IsValidated.Value)
                    s += "+";
                else
                    s += "-";
            }
            else if (Type == DecisionType.Orientation)
                s += "?";

            return s;
        }
        /// <summary>
        /// Sets new value for this decision
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="validated"></param>
        public void SetAxis(Axis axis, bool validated)
        {
            UsedAxis = axis;
            IsValidated = validated;
        }
    }

    /// <summary>
    /// Collection of decisions
    /// </summary>
    public class DecisionList : List<Decision>
    {
        /// <summary>
        /// One shared generator seeded from the clock, so two lists created in the same tick share
        /// its sequence rather than repeating one.
        /// </summary>
        static Random _rnd = new Random((int)DateTime.Now.Ticks);

        private FoldingOptions _options;

        /// <summary>
        /// initializes new instance of list
        /// </summary>
        /// <param name="options">Folding options used when folds the parcel</param>
        public DecisionList(FoldingOptions options)
            : base(2000)
        {
            _options = options;
        }

        /// <summary>
        /// Gets folding options giving hit to the decisions that were made
        /// </summary>
        public FoldingOptions WithOptions { get { return _options; } }

        /// <summary>
        /// Starts at 0 even though ResetCurrent uses -1; each Add advances it, so after adding it
        /// points one past the new entry.
        /// </summary>
        int _CurrentIndex = 0;
        /// <summary>
        /// Gets index of current decision
        /// </summary>
        public int CurrentIndex { get { return _CurrentIndex; } }
        /// <summary>
        /// Gets current decision
        /// </summary>
        public Decision CurrentDecision { get { if (CurrentIndex < Count) return this[CurrentIndex]; else return null; } }

        /// <summary>
        /// Copies range of decisions from the start of this list
        /// </summary>
        /// <param name="count">Count to copy</param>
        /// <returns>List of decisions based on start of this list</returns>
        public DecisionList TakeFirst(int count)
        {
            DecisionList dl = new DecisionList(_options);
            dl.AddRange(this.Take(count));
            return dl;
        }

        /// <summary>
        /// Creates string representation
        /// </summary>
        public override string ToString()
        {
            return ToString(true);
        }
        /// <summary>
        /// Creates string representation
        /// </summary>
        /// <param name="withSeparator">Flag indicating that separator should be used when creating string</param>
        public string ToString(bool withSeparator)
        {
            string separator = string.Empty;
            if (withSeparator)
                separator = "; ";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                if (i > 0)
                    sb.Append(separator);
                // Every tenth entry is prefixed with its index, e.g. "10:" before the eleventh
                // decision.
                if (i % 10 == 0)
                    sb.Append(i.ToString() + ":");
                sb.Append(this[i].ToString());
                // A line break follows entries 0, 100, 200 and so on, so the first line holds one
                // entry only.
                if (i % 100 == 0)
                    sb.AppendLine();
            }
            return sb.ToString();
        }
        /// <summary>
        /// Resets list to re-run again
        /// </summary>
        internal void ResetCurrent()
        {
            // Set to -1 so that the first getNextBool or getNextAxis, which increments before
            // reading, lands on index 0.
            _CurrentIndex = -1;
        }
        internal bool AddBool(bool value, DecisionType type)
        {
            return AddBool(value, type, null);
        }
        internal bool AddBool(bool value, DecisionType type, bool? asValidated)
        {
            BoolDecision bd = new BoolDecision(value, type);
            bd.IsValidated = asValidated;
            this.Add(bd);
            _CurrentIndex++;
            return bd.UsedBoolValue;
        }
        internal bool AddRandomBool(int probability, DecisionType type)
        {
            bool v = Container.getBoolWithProbability(probability);
            AddBool(v, type);
            return v;
        }
        internal void AddAxis(Axis axis, DecisionType type)
        {
            AddAxis(axis, type, null);
        }
        internal void AddAxis(Axis axis, DecisionType type, bool? asValidated)
        {
            AxisDecision bd = new AxisDecision(axis, type);
            bd.IsValidated = asValidated;
            this.Add(bd);
            _CurrentIndex++;
        }
        internal Axis AddRandomAxis(DecisionType type, bool preferXY)
        {
            Axis v = Axis.X;
            if (!preferXY)
            {
                // Upper bound of Random.Next is exclusive, so XYZ + 1 lets every axis from X up to
                // XYZ be chosen.
                int i = _rnd.Next((int)Axis.X, (int)(Axis.XYZ + 1));
                v = (Axis)i;
            }
            else
            {
                // With preferXY, 0..44 gives X (45%), 45..90 gives Y (46%), 91..99 gives XYZ (9%);
                // no other axis is produced.
                var i = _rnd.Next(100);
                if (i > 90)
                {
                    v = Axis.XYZ;
                }
                else if (i < 45)
                    v = Axis.X;
                else
                    v = Axis.Y;
            }
            AddAxis(v, type);
            return v;
        }
        internal bool getNextBool()
        {
            // Index is advanced before the type check, so a mismatch still consumes the position
            // before throwing.
            _CurrentIndex++;
            if (CurrentDecision is BoolDecision)
            {
                BoolDecision bd = CurrentDecision as BoolDecision;
                return bd.UsedBoolValue;
            }
            else
                throw new InvalidCastException("Current decision is not of boolean type");
        }
        internal Axis getNextAxis()
        {
            _CurrentIndex++;
            if (CurrentDecision is AxisDecision)
            {
                AxisDecision ad = CurrentDecision as AxisDecision;
                return ad.UsedAxis;
            }
            else
                throw new InvalidCastException("Current decision is not of Axis type");
        }
        /// <summary>
        /// Peeks at the following decision without consuming it; the index only moves on a type
        /// mismatch.
        /// </summary>
        internal bool IsNext(DecisionType type)
        {
            if (Count > _CurrentIndex + 1)
            {
                Decision dec = this[_CurrentIndex + 1];
                if (dec.Type == type)
                    return true;
                else
                    _CurrentIndex = Count;// stop pocesing of potential other validations
            }
            return false;
        }
    }
}
