using ParcelFiller.ParcelInterfaces;
using System;
using System.Collections.Generic;

namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// A class defining a list of placed boxes with sorting functionality for insertion and sorting.
    /// </summary>
    class PlacedBoxList : List<IPlacedBox>
    {
        #region Properties

        /// <summary>
        /// Gets a <see cref="SpacePoint"/> describing initial space point for distance calculation
        /// </summary>
        public SpacePoint InitialPoint { get; private set; }

        /// <summary>
        /// Gets a flag whether a list is sorted by maximal distance
        /// </summary>
        public bool SortedByMaxDistance { get; private set; }

        /// <summary>
        /// Gets a flag whether a list is sorted by minimal distance
        /// </summary>
        public bool SortedByMinDistance { get; private set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="PlacedBoxList"/>.
        /// </summary>
        /// <param name="collection">Boxes to be added</param>
        public PlacedBoxList(IEnumerable<IPlacedBox> collection) : base(collection) { }

        #region Method overrides

        /// <summary>
        /// Adds new box to a list.
        /// Based on actual sort type (By max distance, by min distance, not sorted), better insertion calculation function is called in order to effectively insert the box.
        /// If not sorted, then the box is simply appended.
        /// </summary>
        /// <param name="box">A box to be added</param>
        public new void Add(IPlacedBox box)
        {
            // The list must already be in the order of its sort flag, or the computed position
            // means nothing. An unsorted list simply appends.
            if (SortedByMaxDistance || SortedByMinDistance)
            {
                box.InitialPoint = InitialPoint;
                int newIndex = 0;
                if (SortedByMaxDistance)
                    newIndex = FindNewPositionByMaxDistance(box.MaxDistanceFromInitialPoint);
                else
                    newIndex = FindNewPositionByMinDistance(box.MinDistanceFromInitialPoint);

                // Insert accepts an index equal to Count, but appending keeps the end case
                // explicit.
                if (newIndex >= Count)
                    base.Add(box);
                else
                    base.Insert(newIndex, box);
            }
            else
            {
                base.Add(box);
            }
        }

        #endregion

        #region Insertion on sorted list

        /// <summary>
        /// Finds new insert position using linear scanning.
        /// </summary>
        /// <param name="distance">A distance</param>
        /// <returns>A position for insertion</returns>
        private int FindNewPositionByMinScan(float distance)
        {
            // Returns the first item at least as far as the new distance, so the new box goes
            // before items with equal distance.
            int pos = FindIndex(item => item.MinDistanceFromInitialPoint >= distance);
            if (pos == -1)
            {
                if (distance < this[0].MinDistanceFromInitialPoint)
                    return 0;
                else
                    return Count;
            }
            return pos;
        }

        /// <summary>
        /// Finds new insert position using linear scanning.
        /// </summary>
        /// <param name="distance">A distance</param>
        /// <returns>A position for insertion</returns>
        private int FindNewPositionByMaxScan(float distance)
        {
            int pos = FindIndex(item => item.MaxDistanceFromInitialPoint >= distance);
            if (pos == -1)
            {
                if (distance < this[0].MaxDistanceFromInitialPoint)
                    return 0;
                else
                    return Count;
            }
            return pos;
        }

        /// <summary>
        /// Finds new insert position using interval bisection.
        /// This method also considers corner cases and when a number of items is low, linear scanning is used.
        /// </summary>
        /// <param name="distance">A distance</param>
        /// <returns>A position for insertion</returns>
        private int FindNewPositionByMinDistance(float distance)
        {
            // For an empty list, any position other than 0 would be out of range for Insert. For
            // fewer than 10 items, a linear scan is used.
            if (Count == 0)
                return 0;
            else if (Count < 10)
            {
                return FindNewPositionByMinScan(distance);
            }

            int left = 0;
            int right = Count - 1;
            int limit = Count;

            // The loop is capped at Count passes, and the linear scan below is the fallback if it
            // ends without returning.
            for (int i = 0; i < limit; i++)
            {
                int middle = (right + left) / 2;
                IPlacedBox box = this[middle];

                // When left reaches Count - 2, middle equals left, so the branch below can return
                // at most Count - 1. This check lets a distance beyond the last item be appended.
                // Example: with 12 items, left = 10, right = 11, and a distance above item 11's
                // gives 12.
                if (left == Count - 2)
                {
                    if (distance > this[Count - 1].MinDistanceFromInitialPoint)
                        return Count;
                }

                // When the interval has narrowed to two neighbours, the answer is middle or the
                // slot just after it. Equal distances go before the existing item, which matches
                // FindIndex with >= in the scan.
                if (middle == left)
                {
                    if (distance <= box.MinDistanceFromInitialPoint)
                        return middle;
                    else
                        return middle + 1;
                }

                // Bisection keeps left on an item whose distance is below the new one and moves
                // right onto one that is at least as large. Both bounds only move inward.
                if (box.MinDistanceFromInitialPoint < distance)
                {
                    left = middle;
                }
                else
                {
                    right = middle;
                }
            }
            // Reached only if the bisection did not settle within Count passes.
            return FindNewPositionByMinScan(distance);
        }

        /// <summary>
        /// Finds new insert position using interval bisection.
        /// This method also considers corner cases and when a number of items is low, linear scanning is used.
        /// </summary>
        /// <param name="distance">A distance</param>
        /// <returns>A position for insertion</returns>
        private int FindNewPositionByMaxDistance(float distance)
        {
            if (Count == 0)
                return 0;
            else if (Count < 10)
            {
                return FindNewPositionByMaxScan(distance);
            }

            int left = 0;
            int right = Count - 1;
            int limit = Count;

            for (int i = 0; i < limit; i++)
            {
                int middle = (right + left) / 2;
                IPlacedBox box = this[middle];

                // When left reaches Count - 2, middle equals left, so the branch below can return
                // at most Count - 1. This check lets a distance beyond the last item be appended.
                if (left == Count - 2)
                {
                    if (distance > this[Count - 1].MaxDistanceFromInitialPoint)
                        return Count;
                }

                // When the interval has narrowed to two neighbours, the answer is middle or the
                // slot just after it. Equal distances go before the existing item, as in the scan.
                if (middle == left)
                {
                    if (distance <= box.MaxDistanceFromInitialPoint)
                        return middle;
                    else
                        return middle + 1;
                }

                if (box.MaxDistanceFromInitialPoint < distance)
                {
                    left = middle;
                }
                else
                {
                    right = middle;
                }
            }
            return FindNewPositionByMaxScan(distance);
        }

        #endregion

        #region Sorting

        /// <summary>
        /// Sorts this list by maximal distance from initial point
        /// </summary>
        /// <param name="initPoint">A point to be used as initial</param>
        public void SortByMaxDistance(SpacePoint initPoint)
        {
            InitialPoint = initPoint;
            // Each box's distance is measured from its own InitialPoint, so every box must be
            // given the new point before sorting. Otherwise the sort keys would mix different
            // reference points.
            foreach (IPlacedBox box in this)
                box.InitialPoint = initPoint;
            this.Sort((item1, item2) => item1.MaxDistanceFromInitialPoint.CompareTo(item2.MaxDistanceFromInitialPoint));
            // From here on, Add inserts by maximal distance. This works only while the list stays
            // in the order set by the sort above.
            SortedByMaxDistance = true;
        }

        #endregion
    }
}
