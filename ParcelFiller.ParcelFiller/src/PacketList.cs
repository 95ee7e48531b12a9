/*
 * Wraps a packet list that, when constructed, is sorted with the largest effective length first
 * and scanned once for weight, volume and dimension statistics. Its filter methods build new
 * PacketList instances, so every subset is re-sorted and re-analyzed on its own. The internal
 * reorder helpers change the order in place but leave the statistics untouched.
 */
using System;
using System.Collections.Generic;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelFiller
{
    public class PacketList : List<IPacket>
    {
        public PacketList(List<IPacket> items)
        {
            AddRange(items);
            // The sort and the Min/Max/Sum statistics run only in the constructor. Items added
            // later are not re-sorted or counted.
            Sort(compareByLength);
            Analyze();
        }

        /// <summary>
        /// The effective length is Length, or Height when KeepUpSide is set and Height is larger;
        /// ties fall through to compareByVolume. Example: A (Length 3, Height 5, KeepUpSide) has
        /// key 5, B (Length 4) has key 4, so A sorts before B.
        /// </summary>
        private int compareByLength(IPacket p1, IPacket p2)
        {
            float len1 = p1.Length;
            if (p1.KeepUpSide && p1.Height > len1)
                len1 = p1.Height;

            float len2 = p2.Length;
            if (p2.KeepUpSide && p2.Height > len2)
                len2 = p2.Height;

            // Negating CompareTo turns the ascending float comparison into a descending order.
            int result = -(len1.CompareTo(len2));

            if (result == 0)
                result = compareByVolume(p1, p2);

            return result;
        }

        /// <summary>
        /// Tie-breaker ordering by larger volume first, then by larger Length, Width and Height in
        /// turn; returns 0 only when all four are equal.
        /// </summary>
        private int compareByVolume(IPacket p1, IPacket p2)
        {
            int result = -(p1.Volume.CompareTo(p2.Volume));

            if (result == 0)
            {
                result = -(p1.Length.CompareTo(p2.Length));
                if (result == 0)
                    result = -(p1.Width.CompareTo(p2.Width));
                if (result == 0)
                    result = -(p1.Height.CompareTo(p2.Height));
            }

            return result;
        }

        /// <summary>
        /// Minimums start at double.MaxValue so the first positive dimension replaces them; if no
        /// packet has a positive value in a dimension, its Min property still returns
        /// double.MaxValue.
        /// </summary>
        double _sumWeight = 0;
        double _maxWeight = 0;
        double _minLength = double.MaxValue;
        double _maxLength = 0;
        double _minWidth = double.MaxValue;
        double _maxWidth = 0;
        double _minHeight = double.MaxValue;
        double _maxHeight = 0;
        double _sumVolume = 0;

        public double SumWeight { get => _sumWeight; }
        public double SumVolume { get => _sumVolume; }

        public double MinLength { get => _minLength; }
        public double MaxLength { get => _maxLength; }

        public double MinWidth { get => _minWidth; }
        public double MaxWidth { get => _maxWidth; }

        public double MinHeight { get => _minHeight; }
        public double MaxHeight { get => _maxHeight; }

        private void Analyze()
        {
            foreach (IPacket packet in this)
            {
                _sumWeight += packet.Weight;
                _sumVolume += packet.Volume;

                if (packet.Length > _maxLength)
                    _maxLength = packet.Length;

                // Zero or negative dimensions are skipped for the minimums but still count toward
                // the sums.
                if (packet.Length > 0 && packet.Length < _minLength)
                    _minLength = packet.Length;

                if (packet.Width > _maxWidth)
                    _maxWidth = packet.Width;

                if (packet.Width > 0 && packet.Width < _minWidth)
                    _minWidth = packet.Width;

                if (packet.Height > _maxHeight)
                    _maxHeight = packet.Height;

                if (packet.Height > 0 && packet.Height < _minHeight)
                    _minHeight = packet.Height;
            }
        }

        /// <summary>
        /// A packet qualifies when any pair of its three dimensions, in either order, fits within
        /// the width by height rectangle. That is six pairings in all, so rotation is allowed and
        /// no KeepUpSide restriction applies.
        /// </summary>
        public PacketList GetListOfFittingIn(double width, double height)
        {
            List<IPacket> packets = this.FindAll((packet) => {
                return (packet.Width <= width && packet.Height <= height) ||
                    (packet.Width <= height && packet.Height <= width) ||
                    (packet.Width <= width && packet.Length <= height) ||
                    (packet.Width <= height && packet.Length <= width) ||
                    (packet.Height <= width && packet.Length <= height) ||
                    (packet.Height <= height && packet.Length <= width);
             });
            return new PacketList(packets);
        }

        public PacketList GetListOfFittingIn(IBox container)
        {
            List<IPacket> packets = this.FindAll((packet) => {
                return packet.FitsIn(container);
             });
            return new PacketList(packets);
        }


        /// <summary>
        /// Exact complement of the container overload above, so the two lists together split this
        /// list by packet.FitsIn.
        /// </summary>
        public PacketList GetListOfUnFittingIn(IBox container)
        {
            List<IPacket> packets = this.FindAll((packet) => {
                return !packet.FitsIn(container);
             });
            return new PacketList(packets);
        }

        /// <summary>
        /// Rotates the head of the queue to the tail; lists with zero or one item are left
        /// unchanged.
        /// </summary>
        internal void MoveFirstToEnd()
        {
            if (this.Count > 1)
            {
                IPacket packet = this[0];
                this.RemoveAt(0);
                this.Add(packet);
            }
        }

        /// <summary>
        /// Replaces the length order with ascending Height and has no tie-breaker, so List.Sort may
        /// leave packets of equal height in any order.
        /// </summary>
        internal void SortByLowerHeight()
        {
            Sort(compareByLowerHeight);
        }


        protected int compareByLowerHeight(IPacket p1, IPacket p2)
        {
            int result = (p1.Height.CompareTo(p2.Height));
            return result;

        }

    }
}
