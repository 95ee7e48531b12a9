using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ParcelFiller.ParcelInterfaces;
using Quaretix.ValleTra.Utils.Optimalization;

namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// Histogram with hits
    /// </summary>
    public class Histogram:IHistogram
    {
        protected HistogramRange[] _Ranges;

        private float _Min;
        private float _Max;
        private float _Step;
        private float? _MaxPercent;

        /// <summary>
        /// Initializes new instance with values from 0 to 100 per 1
        /// </summary>
        public Histogram() : this(0,100,1)
        { }

        private int _TotalHits = 0;

        /// <summary>
        /// Initializes new instance fo histogram
        /// </summary>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="step">Step to range</param>
        public Histogram(float min, float max, float step)
        {
            // MinHit starts at max and MaxHit at 0, so the first hit sets the minimum while MaxHit
            // only follows hits above 0.
            this.MinHit = max;

            // Number of ranges rounded up so a partial last range still gets a slot, e.g. 0..100
            // step 1 gives 100 ranges.
            int count = (int)Math.Ceiling( (max - min) / step);
            if (count* step + min < max)
                count++;
            _Ranges = new HistogramRange[count];
            _Step = step;
            _Min = min;
            float l = min;
            int rangeIndex = 0;
            // Float accumulation may miss max or overshoot the slot count; the check below stops
            // at the array length and leftover slots stay null.
            for (float i = min+step; i <= max; i += step)
            {
                if (rangeIndex >= _Ranges.Length)
                {
                    Debug.WriteLine("!!!!RangeIndex is higher then _Ranges Length!!!! Range:" + rangeIndex.ToString() + " _Ranges.Length:" + _Ranges.Length);
                    break;
                }
                // The last range is capped at max, and each range starts where the previous one
                // ended so there are no gaps.
                HistogramRange hr = new HistogramRange(this, l, (float)Math.Min(i,max));
                _Ranges[rangeIndex] = hr;
                l = hr.Max;
                rangeIndex++;
            }
            // Max becomes the end of the last built range, which can be below the requested max
            // when float steps fall short.
            _Max = l;
        }
        /// <summary>
        /// Gets minimum value of histogram
        /// </summary>
        public float Min { get { return _Min; } }
        /// <summary>
        /// Gets maximum value of histogram
        /// </summary>
        public float Max { get { return _Max; } }
        /// <summary>
        /// Gets step of histogram
        /// </summary>
        public float Step { get { return _Step; } }
        /// <summary>
        /// Gets total number of hits in range between min and max
        /// </summary>
        public int TotalHits { get { return _TotalHits; } }
        /// <summary>
        /// Gets minimum value in range of total hits
        /// </summary>
        public float MinHit {get;private set; }
        /// <summary>
        /// Gets maximum value in range of total hits
        /// </summary>
        public float MaxHit { get; private set; }
        /// <summary>
        /// Gets collection of histogram ranges
        /// </summary>
        public IEnumerable<IHistogramRange> Ranges {get { return _Ranges.Cast<IHistogramRange>(); }}
        /// <summary>
        /// Gets highest percent from all ranges defined
        /// </summary>
        public float  MaxPercent
        {
            get
            {
                // The result is cached on first read and never reset, so later hits do not change
                // it.
                if (_MaxPercent == null)
                {
                    float retval = 0;
                    foreach(HistogramRange hr in _Ranges)
                {
                        if (hr != null && hr.Percent > retval)
                            retval = hr.Percent;
                    }
                    _MaxPercent = retval;
                }
                return _MaxPercent.Value;
            }
        }
        /// <summary>
        /// Adds new hit value to corresponding range
        /// </summary>
        /// <param name="value">value to add</param>
        public void AddHit(float value)
        {
            // Values outside Min..Max are dropped and not counted in TotalHits.
            if (value < Min  || value > Max)
                return;
            // The lock covers counts and range hits so parallel runs can share one histogram.
            lock(this)
            {
                _TotalHits++;
                if (value < MinHit)
                    MinHit = value;
                if (value > MaxHit)
                    MaxHit = value;
                // Ranges exclude their minimum, so a value equal to Min is counted in TotalHits
                // but in no range.
                foreach (HistogramRange hr in _Ranges)
                {
                    if (hr != null && hr.Contains(value) == true)
                    {
                        hr.AddHit();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Finds range for the value
        /// </summary>
        /// <param name="value">value to find</param>
        /// <returns>range for value or null when not defined</returns>
        public IHistogramRange FindRange(float value)
        {
            if (value < _Min || value > _Max)
                return null;

            // With step 1 the range is found by index directly, e.g. value 7.5 with Min 0 gives
            // range 7 covering 7..8; otherwise all ranges are searched.
            if (_Step == 1)
            {
                var i = (int)(value - _Min);
                if(i>=0 && i<_Ranges.Length)
                {
                    var hr = _Ranges[i];
                    if (hr != null && hr.Contains(value))
                        return hr;
                }
            }
            foreach (HistogramRange hr in _Ranges)
            {
                if (hr != null && hr.Contains(value) == true)
                {
                    return hr;
                }
            }
            return null;
        }
        /// <summary>
        /// Finds range with passed bounderies
        /// </summary>
        /// <param name="min">minimum value</param>
        /// <param name="max">maximum value</param>
        /// <returns></returns>
        protected HistogramRange FindRange(float min, float max)
        {
            if (min < _Min || max > _Max)
                return null;

            if (_Step == 1 &&  max == min + 1)
            {
                // Probes just above min because ranges exclude their lower bound.
                return (HistogramRange)FindRange(min + 0.1f);
            }

            foreach (HistogramRange hr in _Ranges)
            {
                if (hr != null && hr.Min == min && hr.Max == max)
                {
                    return hr;
                }
            }
            return null;
        }
        /// <summary>
        /// Adds hits from passed histogram to this histogram
        /// </summary>
        /// <param name="histogram">histogram with source hits</param>
        public void AddHistogram(Histogram histogram)
        {
            _TotalHits += histogram.TotalHits;

            if (histogram.MinHit < MinHit)
                MinHit = histogram.MinHit;
            if (histogram.MaxHit > MaxHit)
                MaxHit = histogram.MaxHit;
            foreach (HistogramRange srcHr in histogram.Ranges)
            {
                // Ranges match only by identical bounds, so hits from a histogram with other steps
                // are dropped while its TotalHits is still added.
                HistogramRange targetHr = srcHr == null ? null : FindRange(srcHr.Min, srcHr.Max);
                if (targetHr != null)
                {
                    targetHr.AddHits(srcHr.Hits);
                }
            }
        }
        /// <summary>
        /// Creates clone of histogram
        /// </summary>
        /// <returns>new cloned histogram</returns>
        public IHistogram Clone()
        {
            Histogram retval = new Histogram(_Min, _Max, _Step);
            retval.AddHistogram(this);
            return retval;

        }
        /// <summary>
        /// Creates histogram with different range/step values
        /// </summary>
        /// <param name="min">New minimum value for histogram</param>
        /// <param name="max">New maximum value for histogram</param>
        /// <param name="step">New step value for histogram</param>
        /// <returns>New histogram with defined range. If the specified step is less than the step of this histogram the histogram is cloned</returns>
        public IHistogram Clone(float min, float max , float step)
        {
            // A step below 1, a bound outside this histogram, the same layout or a finer step all
            // fall back to an exact clone.
            if (step < 1|| min < _Min || max > _Max)
                return Clone();
            if (step == _Step && min == _Min && max == _Max)
                return Clone();

            if (step < _Step)
                return Clone();

            Histogram retval = new Histogram(min, max, step);
            retval._TotalHits = _TotalHits;
            retval.MinHit = MinHit;
            retval.MaxHit = MaxHit;

            foreach (HistogramRange srcHr in this._Ranges)
            {
                // Each source range is placed in the coarser range holding a point just above its
                // lower bound, e.g. step-1 range 7..8 goes into step-5 range 5..10.
                HistogramRange targetHr = srcHr == null ? null : (HistogramRange)retval.FindRange(srcHr.Min + 0.1f);
                if (targetHr != null)
                {
                    targetHr.AddHits(srcHr.Hits);
                }
            }
            return retval;
        }

    }

    /// <summary>
    /// Singl  range in a histogram
    /// </summary>
    public class HistogramRange : IHistogramRange
    {
        private float _Min;
        private float _Max;
        private Histogram _Owner;
        /// <summary>
        /// Gets or sets number of hits for the range
        /// </summary>
        public int Hits { get; set; }
        /// <summary>
        /// Initializes new instance of histogram range
        /// </summary>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        public HistogramRange(Histogram owner, float min, float max)
        {
            this._Owner = owner;
            this._Min = min;
            this._Max = max;
        }
        /// <summary>
        /// Gets minimum number for range
        /// </summary>
        public float Min { get { return _Min; } }
        /// <summary>
        /// Gets maximum value for range
        /// </summary>
        public float Max { get { return _Max; } }
        /// <summary>
        /// Increases hits by 1
        /// </summary>
        public void AddHit()
        {
            Hits++;
        }
        /// <summary>
        /// Increases number of hits
        /// </summary>
        /// <param name="hits">number of hits to add</param>
        public void AddHits(int hits)
        {
            this.Hits += hits;
        }
        /// <summary>
        /// Checks if specified value is inside the range
        /// </summary>
        /// <param name="value">value to check</param>
        public bool Contains(float value)
        {
            // Lower bound excluded and upper bound included, so a border value belongs to the
            // range below it.
            return value > this.Min && value <= Max;
        }

        public float Percent
        {
            get
            {
                // Percent is relative to the owner's total hits; with no hits or no owner it is 0.
                if (_Owner != null && _Owner.TotalHits > 0)
                    return 100f * Hits / _Owner.TotalHits;
                return 0;
            }
        }
    }
}
