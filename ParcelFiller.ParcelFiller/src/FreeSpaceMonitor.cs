/*
 * Tracks occupied space in a parcel as a grid of one-unit cells, sized by rounding the parcel's
 * length, width and height up. MarkUsedSpace sets every cell a box touches, and CanBePlaced and
 * IsFreePoint then test boxes or points against those cells. X indices are measured from
 * LeftFrontBottom, Y and Z from LeftRearBottom, with Y running from a box's rear edge to its front
 * edge.
 */
using System;
using System.Collections.Generic;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelFiller
{
    class FreeSpaceMonitor
    {
        bool[,,] _usedSpace;

        IParcel _parcel;

        int _maxX;
        int _maxY;
        int _maxZ;
        public FreeSpaceMonitor(IParcel parcel)
        {
            _parcel = parcel;
            _maxX = (int)Math.Ceiling(parcel.Length);
            _maxY = (int)Math.Ceiling(parcel.Width);
            _maxZ = (int)Math.Ceiling(parcel.Height);
            _usedSpace = new bool[_maxX, _maxY, _maxZ];

        }

        /// <summary>
        /// Index of the cell holding a start coordinate; 2.7 gives 2, so a partly covered first
        /// cell counts.
        /// </summary>
        private int getX(SpacePoint point)
        {
            int retval = (int)Math.Floor(point.X - _parcel.LeftFrontBottom.X);
            return retval;
        }
        /// <summary>
        /// Index of the last cell covered by a box ending here: an end exactly on a border such as
        /// 5.0 gives 4, since the box only touches cell 5, while 5.3 gives 5.
        /// </summary>
        private int getMaxX(SpacePoint point)
        {
            int retval = (int)Math.Floor(point.X - _parcel.LeftFrontBottom.X);
            if (Math.Floor(point.X - _parcel.LeftFrontBottom.X) == point.X - _parcel.LeftFrontBottom.X)
                retval--;
            return retval;
        }
        private int getY(SpacePoint point)
        {
            int retval = (int)Math.Floor(point.Y - _parcel.LeftRearBottom.Y);
            return retval;
        }
        private int getMaxY(SpacePoint point)
        {
            int retval = (int)Math.Floor(point.Y - _parcel.LeftRearBottom.Y);
            if (Math.Floor(point.Y - _parcel.LeftRearBottom.Y) == point.Y - _parcel.LeftRearBottom.Y)
                retval--;
            return retval;
        }
        private int getZ(SpacePoint point)
        {
            int retval = (int)Math.Floor(point.Z - _parcel.LeftRearBottom.Z);
            return retval;
        }
        private int getMaxZ(SpacePoint point)
        {
            int retval = (int)Math.Floor(point.Z - _parcel.LeftRearBottom.Z);
            if (Math.Floor(point.Z - _parcel.LeftRearBottom.Z) == point.Z - _parcel.LeftRearBottom.Z)
                retval--;
            return retval;
        }

        /// <summary>
        /// Marks the box's whole x, y and z index range, skipping cells past the grid's upper end;
        /// x from 2.7 to 5.0 marks cells 2, 3 and 4.
        /// </summary>
        public void MarkUsedSpace(IPlacedBox box)
        {
            int x1 = getX(box.LeftFrontBottom);
            int x2 = getMaxX(box.RightFrontBottom);
            int y1 = getY(box.LeftRearBottom);
            int y2 = getMaxY(box.LeftFrontBottom);
            int z1 = getZ(box.LeftFrontBottom);
            int z2 = getMaxZ(box.LeftFrontTop);
            for (int x = x1; x <= x2; x++)
            for (int y = y1; y <= y2; y++)
            for (int z = z1; z <= z2; z++)
                    {
                        if (x >= _maxX || y >= _maxY || z >= _maxZ)
                            continue;
                        if(_usedSpace[x,y,z]==false)
                            _usedSpace[x, y, z] = true;
                    }
        }
        /// <summary>
        /// Boxes not in absolute coordinates are converted first so their corners are on the same
        /// basis as the parcel's.
        /// </summary>
        public void MarkUsedSpace(List<IPlacedBox> boxes, bool inAbsCoordinates)
        {
            foreach (IPlacedBox box in boxes)
            {
                if (inAbsCoordinates == false)
                {
                    var box2 = box.GetBoxInAbsoluteCoordinates();
                    MarkUsedSpace(box2);
                }
                else
                    MarkUsedSpace(box);
            }
        }

        /// <summary>
        /// A point on a cell border maps to the cell starting there; a point past the grid's upper
        /// end is reported as not free.
        /// </summary>
        public bool IsFreePoint(SpacePoint point)
        {
            int x = getX(point);
            int y = getY(point);
            int z = getZ(point);
            if (x >= _maxX || y >= _maxY || z >= _maxZ)
                return false;
            bool retval = _usedSpace[x, y, z];
            return !retval;
        }
        bool IsFree(int x, int y, int z)
        {
            if (x >= _maxX || y >= _maxY || z >= _maxZ)
                return false;
            bool retval = _usedSpace[x, y, z];
            return !retval;

        }
        /// <summary>
        /// Uses the same index range as MarkUsedSpace, so boxes sharing only a face do not
        /// conflict: after marking x 0..3 (cells 0 to 2), a box from x 3 passes, but one from 2.5
        /// hits cell 2 and fails. A cell past the grid's upper end also fails.
        /// </summary>
        public bool CanBePlaced(IPlacedBox box)
        {
            int x1 = getX(box.LeftFrontBottom);
            int x2 = getMaxX(box.RightFrontBottom);
            int y1 = getY(box.LeftRearBottom);
            int y2 = getMaxY(box.LeftFrontBottom);
            int z1 = getZ(box.LeftFrontBottom);
            int z2 = getMaxZ(box.LeftFrontTop);
            for (int x = x1; x <= x2; x++)
                for (int y = y1; y <= y2; y++)
                    for (int z = z1; z <= z2; z++)
                    {
                        if (x >= _maxX || y >= _maxY || z >= _maxZ)
                            return false;
                        if (_usedSpace[x, y, z] == true)
                            return false;
                    }
            return true;
        }
    }
}
