/*
 * Holds placed packets for one parcel, derives cached statistics from them, and runs the later
 * passes that place packets the main folding left over. After the main stripes are filled,
 * CreateContainersInUnusedSpace builds the largest free box at the right-rear-top corner, weighing
 * a variant that grows into the side, back and top stripes against one that stays inside the main
 * region. PlaceRemainingPacketsFromCorner then lays leftover packets from up to three corners in
 * turn, each pass taking the previous pass's leftovers. FillInRemainingPlace puts packets on top
 * of or behind main-row packets and, when the options ask, scans free space point by point through
 * a FreeSpaceMonitor. ContentBoundaries and MassDistributionByHeight are computed on first read
 * and only assigned in their getters, so reading them before placement finishes keeps the early
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ParcelFiller.ParcelInterfaces;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Misc.General;

namespace ParcelFiller.ParcelFiller
{
    public class Parcel : Container, IParcel
    {
        #region  fields/properties
        /// <summary>
        /// Cache behind MassDistributionByHeight; null until the first read, then holds the value
        /// computed from the packets present at that moment.
        /// </summary>
        private float? _MassDistributionByHeight;

        /// <summary>
        /// Cache behind ContentBoundaries; null until the first read.
        /// </summary>
        private Dimensions _ContentBoundaries;

        public string Name { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// Passes null as the base constructor's fourth argument, where the corner containers built
        /// below pass this parcel instead.
        /// </summary>
        public Parcel(string name, float length, float width, float height)
            : base(length, width, height,null)
        {
            Name = name;
        }

        public Parcel(string name, IBox box)
            : base(box, null)
        {
            Name = name;
        }
        #endregion
        /// <summary>
        /// Reason of fail for details see class FailReason
        /// </summary>
        public EnumFailReason FailReason { get; set; }

        /// <summary>
        /// Folding duration
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Folding duration in format 00:00:00.00
        /// </summary>
        public string DurationMS
        {
            get { return StaticFunctions.FormatDuration(Duration); }
        }



        /// <summary>
        /// Done / success packets placement into parcel
        /// </summary>
        public int PlacedPackets { get { return AllPackets.Count; } }

        /// <summary>
        /// Failed / unsuccess packets placement into parcel
        /// </summary>
        public int UnplacedPackets { get; set; }

        /// <summary>
        /// Discrepancy of mass distribution by height divided by number
        /// of packets (in parcel)
        /// The more this factor is nearer 0, the more the parcel tends to
        /// get over.
        /// </summary>
        public float MassDistributionByHeight
        {
            get
            {
                // Computed once; later placements do not refresh the cached value.
                if (!_MassDistributionByHeight.HasValue)
                {
                    _MassDistributionByHeight = getMassDistributionByHeight();
                }
                return _MassDistributionByHeight.Value;
            }
        }

        public string Size
        {
            get { return string.Format("{0} × {1} × {2}", Length, Width, Height); }
        }

        public string InnerSize
        {
            get { return string.Format("{0} × {1} × {2}", InnerBox.Length, InnerBox.Width, InnerBox.Height); }
        }

        public Dimensions ContentBoundaries
        {
            // Lazily filled like MassDistributionByHeight, so the extents reflect only the packets
            // placed before the first read.
            get { if (_ContentBoundaries == null)_ContentBoundaries = getContentBoundaries(); return _ContentBoundaries; }
        }

        /// <summary>
        /// Takes the minimum and maximum of each axis over all packets and returns the spans of
        /// that bounding box. Example: packets covering X 0..10 and 5..20 give a length of 20. With
        /// no packets each span is float.MinValue minus float.MaxValue, which overflows to negative
        /// infinity.
        /// </summary>
        private Dimensions getContentBoundaries()
        {
            var minX = float.MaxValue;
            var maxX = float.MinValue;
            var minY = float.MaxValue;
            var maxY = float.MinValue;
            var minZ = float.MaxValue;
            var maxZ = float.MinValue;
            foreach (var packet in AllPackets)
            {
                if (packet.MinX < minX) minX = packet.MinX;
                if (packet.MaxX > maxX) maxX = packet.MaxX;
                if (packet.MinY < minY) minY = packet.MinY;
                if (packet.MaxY > maxY) maxY = packet.MaxY;
                if (packet.MinZ < minZ) minZ = packet.MinZ;
                if (packet.MaxZ > maxZ) maxZ = packet.MaxZ;
            }
            var retValue = new Dimensions(maxX - minX, maxY - minY, maxZ - minZ);
            return retValue;
        }

        /// <summary>
        /// Returns true at the first axis where the inner box exceeds the content span by more than
        /// percent percent of that span. Example: inner length 120 and content length 100 give (120
        /// - 100) / 100 * 100 = 20, so a percent of 15 returns true. Axes whose span is zero or
        /// negative are skipped, which avoids a division by zero and makes an empty parcel return
        /// false.
        /// </summary>
        public bool IsBiggerThenContent(float percent)
        {
            var lengthDiff = ContentBoundaries.Length;
            var widthDiff = ContentBoundaries.Width;
            var heightDiff = ContentBoundaries.Height;
            if (lengthDiff > 0)
            {
                var value = ((InnerBox.Length - lengthDiff) / lengthDiff) * 100;
                if (value > percent) return true;
            }
            if (widthDiff > 0)
            {
                var value = ((InnerBox.Width - widthDiff) / widthDiff) * 100;
                if (value > percent) return true;
            }
            if (heightDiff > 0)
            {
                var value = ((InnerBox.Height - heightDiff) / heightDiff) * 100;
                if (value > percent) return true;
            }
            return false;
        }

        /// <summary>
        /// Scores each packet by the product of its height term, its share of Weight and its share
        /// of FilledVolume, then averages the scores. The two shares are multiplied by the packet
        /// count, so a packet carrying exactly the average share contributes a factor of 1.
        /// Example: parcel height 40 and two packets that each carry half of Weight and half of
        /// FilledVolume, centered at Z 10 and 30, give height terms -0.5 and -1.5, a sum of -2 and
        /// a result of -1.
        /// </summary>
        private float getMassDistributionByHeight()
        {
            var retValue = 0f;
            var weight = (float)Weight;
            var volume = FilledVolume;
            var divider = 0;
            // Half the outer height is the unit for the height term, so a packet centered at Z
            // equal to Height / 2 scores -1 on that term.
            var middle = Height / 2;
            var allPackets = AllPackets;
            foreach (PlacedPacket packet in allPackets)
            {
                var packetCenterHeight = packet.Center.Z;
                var heightDistance = -packetCenterHeight / middle;
                var weightDiff = ((float)packet.Weight / weight) * allPackets.Count;
                var volumeDiff = (packet.Volume / volume) * allPackets.Count;
                var packetDistribution = (float)(heightDistance * weightDiff * volumeDiff);
                retValue += packetDistribution;
                divider++;
            }
            // With no packets the loop never runs and the result is 0 rather than a division by
            // zero.
            if (divider > 0) return retValue / divider;
            return 0;
        }

        #region remaining space funcionality

        /// <summary>
        /// Finds the biggest free corner and create new container
        /// </summary>
        public bool CreateContainersInUnusedSpace()
        {
            //we close all containters, because  all packets in main container with be reevalueted in new corner container
            foreach (Container container in Containers)
            {
                container.SetIsClosed();
            }
            // When any stripe exists, the choice is between the better of the two stripe-spanning
            // variants and the horizontal main-region variant. Otherwise it is between the two
            // main-region variants.
            Container maxSipace=null;
            //### I try maximalize free corner dimensions (because of overlapping with left and top stripes)
            if (SideContainer != null || BackContainer != null || TopContainer != null)
            {
                maxSipace = getCommonRightRearTopFreeContainer();
                var horizontalCorner = getRightRearTopFreeContainer(true);
                // The main-region horizontal candidate replaces the common one only when strictly
                // larger, so ties keep the common corner.
                if (maxSipace == null || (horizontalCorner != null && horizontalCorner.Volume > maxSipace.Volume)) maxSipace = horizontalCorner;
            }
            else
            {
                maxSipace = getRightRearTopFreeContainer();
            }

            // On success the corner is registered both in Containers and as CornerContainer. On
            // failure neither changes and CornerContainer keeps its previous value.
            if (maxSipace != null)
            {
                Containers.Add(maxSipace);
                CornerContainer = maxSipace;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Main-region height is the outer height minus the top stripe. Example: Height 50 with a
        /// 10-high top stripe gives 40. The width and length helpers below work the same way with
        /// the back and side stripes.
        /// </summary>
        private float getMainHeight()
        {
            var heightRange = Height;
            if (TopContainer != null) heightRange -= TopContainer.Height;
            return heightRange;
        }

        private float getMainWidth()
        {
            var widthRange = Width;
            if (BackContainer != null) widthRange -= BackContainer.Width;
            return widthRange;
        }

        private float getMainLength()
        {
            var lengthRange = Length;
            if (SideContainer != null) lengthRange -= SideContainer.Length;
            return lengthRange;
        }

        /// <summary>
        /// Returns the larger of the two orientations. Ties go to the horizontal one, and null is
        /// returned only when both are null.
        /// </summary>
        private Container getRightRearTopFreeContainer()
        {
            var horizontalCorner = getRightRearTopFreeContainer(true);
            var verticalCorner = getRightRearTopFreeContainer(false);
            if (horizontalCorner == null || (verticalCorner!=null && verticalCorner.Volume > horizontalCorner.Volume)) return verticalCorner;
            return horizontalCorner;
        }


        /// <summary>
        /// Grows a corner box by walking Packets from the last entry toward the front and adding
        /// each packet's length to the corner's length. In horizontal mode the height shrinks to
        /// clear the tallest packet seen so far; in vertical mode the width shrinks to clear the
        /// widest. Example with free height 50 and width 40: a start length of 20, then a packet 10
        /// long and 20 tall, gives 40 × 30 × 30 = 36000. A next packet 10 long and 25 tall gives 40
        /// × 25 × 40 = 40000, so the walk goes on.
        /// </summary>
        private Container getRightRearTopFreeContainer(bool vertical)
        {
            var freeHeight = getMainHeight();
            var freeWidth = getMainWidth();
            var freeLength = getMainLength();
            //asserts container dimensions
            var containerWidth = 0f;
            var containerHeight = 0f;
            var containerLength = 0f;
            var containerHChecked = 0f;
            var containerWChecked = 0f;
            var containerVolume = 0f;

            var containerWidthW = 0f;
            var containerLengthW = 0f;
            var containerHeightW = 0f;

            // The walk starts from the main-region length not yet used by packets, so the first
            // candidate already includes the free slab past the end of the row.
            var containerLengthL = getMainLength() - MaxUsedLength;

            //### generate  list of possible corners acording to using horizontal or vertical strip   
            //### find corner with maximal size by checning all possibilities: i.e. for each packet in list
            for (int i = Packets.Count - 1; i > 0; i--)
            {
                var packet = Packets[i];
                var heightRange = freeHeight;
                // containerHChecked holds the tallest accepted packet, so the corner stays above
                // every packet it overhangs and not only above the current one.
                if (!vertical) heightRange -= Math.Max(containerHChecked, packet.Height);
                var widthRange = freeWidth;
                if (vertical) widthRange -= Math.Max(containerWChecked, packet.Width);
                containerLengthL += packet.Length;
                var lengthRange = containerLengthL;
                var newVolume = widthRange * heightRange * lengthRange;
                // A drop stops the walk. The dimensions of the previous step, which build the
                // container, are kept.
                if (newVolume < containerVolume)
                {
                    containerLengthW = containerLength;
                    containerWidthW = containerWidth;
                    containerHeightW = containerHeight;
                    break;
                }
                else
                {
                    // The maxima are updated only for accepted packets, so the packet that caused
                    // the drop does not shrink the kept dimensions.
                    if (packet.Width > containerWChecked) containerWChecked = packet.Width;
                    if (packet.Height > containerHChecked) containerHChecked = packet.Height;
                }
                containerVolume = newVolume;
                containerLength = lengthRange;
                containerHeight = heightRange;
                containerWidth = widthRange;
            }
            // containerVolume stays 0 when the loop body never runs, which happens with fewer than
            // two packets, or when the first candidate's volume is negative and breaks at once. In
            // both cases null is returned.
            if (containerVolume > 0)
            {
                var container = new Container(containerLength, containerWidth, containerHeight, this);
                // The place point starts at the parcel's relative right-rear-top corner and is
                // moved inward past each existing stripe. It moves along Y by the back stripe's
                // width, down in Z by the top stripe's height and back in X by the side stripe's
                // length, so the corner sits inside the main region.
                var placePoint = RelRightRearTop;
                if (BackContainer != null) placePoint.Y += BackContainer.Width;
                if (TopContainer != null) placePoint.Z -= TopContainer.Height;
                if (SideContainer != null) placePoint.X -= SideContainer.Length;
                // Anchors the container's own right-rear-top corner at the computed point, so the
                // box extends left, forward and down from it.
                container.Place(Axis.Length, Corner.RightRearTop, placePoint, false, false, this);
                container.Name = "Corner";
                return container;
            }
            else
            {
                return null;
            }
        }

        private Container getCommonRightRearTopFreeContainer()
        {
            var horizontalCorner = getCommonRightRearTopFreeContainer(true);
            var verticalCorner = getCommonRightRearTopFreeContainer(false);
            if (horizontalCorner == null || (verticalCorner != null && verticalCorner.Volume > horizontalCorner.Volume)) return verticalCorner;
            return horizontalCorner;
        }
        /// <summary>
        /// Works like the main-region walk but lets the corner reach into a stripe when that
        /// stripe's remaining free space is large enough. The Packets list is sorted in place by
        /// width or by height first, and that new order persists for every later method that walks
        /// Packets.
        /// </summary>
        private Container getCommonRightRearTopFreeContainer(bool vertical)
        {
            if (Packets.Count == 0) return null;
            if (!vertical) Packets.Sort(comparePacketsByWidth);
            else Packets.Sort(comparePacketsByHeight);
            var topBoundary = 0f;
            var rightBoundary = 0f;
            var horizontalBoundary = 0f;
            var maxRightBoundary = 0f;
            var backWidth = 0f;
            var maxHorzizontalBoundary = 0f;
            var sideLength = 0f;
            var maxTopBoundary = 0f;
            Container topContainer = null;
            Container backContainer = null;
            Container sideContainer = null;
            // A stripe is consulted only if it is a Container. Otherwise its boundary values stay
            // 0 and the corner never grows into it.
            if (TopContainer is Container) topContainer = (Container)TopContainer;
            if (BackContainer is Container) backContainer = (Container)BackContainer;
            if (SideContainer is Container) sideContainer = (Container)SideContainer;
            if (sideContainer != null && sideContainer.RemainingHeight.HasValue)
            {
                topBoundary = sideContainer.MaxUsedHeight;
            }
            if (sideContainer != null && sideContainer.RemainingLength.HasValue) rightBoundary = sideContainer.RemainingLength.Value;
            // horizontalBoundary is the side stripe's free width, maxHorzizontalBoundary the top
            // stripe's free length, and maxTopBoundary the back stripe's free length. These three
            // values drive the growth checks in the loop.
            if (sideContainer != null && sideContainer.RemainingWidth.HasValue) horizontalBoundary = sideContainer.RemainingWidth.Value;
            if (sideContainer != null) sideLength = sideContainer.Length;
            if (topContainer != null && topContainer.RemainingWidth.HasValue) maxRightBoundary = topContainer.RemainingWidth.Value;
            if (topContainer != null && topContainer.RemainingLength.HasValue) maxHorzizontalBoundary = topContainer.RemainingLength.Value;
            if (backContainer != null && backContainer.RemainingLength.HasValue) maxTopBoundary = backContainer.RemainingLength.Value;
            if (backContainer != null && backContainer.RemainingHeight.HasValue) backWidth = backContainer.RemainingHeight.Value;

            var freeWidth = getMainWidth();
            var freeLength = getMainLength();
            //asserts container dimensions
            var containerWidth = 0f;
            var containerHeight = 0f;
            var containerLength = 0f;
            var containerHChecked = 0f;
            var containerWChecked = 0f;
            var containerVolume = 0f;

            var containerWidthW = 0f;
            var containerLengthW = 0f;
            var containerHeightW = 0f;

            var widthIncreased = true;
            var heightIncreased = true;
            var lengthIncreased = true;

            // Like the main-region walk, the length starts with the unused part of the main
            // length, and containerLength2 accumulates packet lengths across iterations.
            var topCornerLength = freeLength - MaxUsedLength;
            var containerLength2 = topCornerLength;
            //### generate  list of possible corners according to using horizontal or vertical strip   
            //### find corner with maximal size by checning all possibilities: i.e. for each packet in list
            for (int i = Packets.Count - 1; i > 0; i--)
            {
                var packet = Packets[i];
                freeLength = getMainLength();
                containerLength2 += packet.Length;
                var containerLength3 = containerLength2;
                // If the side stripe's free width covers the width the corner needs, the corner
                // also spans the side stripe's length. Example: Width 60 and a widest packet of 20
                // need 40, and a free width of 45 allows the extension.
                if (horizontalBoundary >= Width - Math.Max(containerWChecked, packet.Width))
                    containerLength3 += sideLength;

                var heightRange = getMainHeight();
                // When the top stripe's free length reaches the corner length, the corner may use
                // the full outer Height instead of the main-region height.
                if (maxHorzizontalBoundary >= containerLength3) heightRange = Height;
                var retHeight2 = heightRange;
                if (!vertical) retHeight2 -= Math.Max(containerHChecked, packet.Height);

                freeWidth = getMainWidth();
                // When the back stripe's free length reaches the corner length, the full outer
                // Width is available. Otherwise the candidate length is replaced by that free
                // length whenever it exceeds the last kept length.
                if (maxTopBoundary >= containerLength3) freeWidth = Width;
                else
                {
                    if (maxTopBoundary > containerLength)
                    {
                        containerLength3 = maxTopBoundary;
                    }
                }
                var widthRange = freeWidth;

                if (vertical) widthRange -= Math.Max(containerWChecked, packet.Width);

                var lengthRange = containerLength3;
                var newVolume = widthRange * retHeight2 * lengthRange;
                // Same stopping rule as the main-region walk: the first drop in volume ends the
                // search and keeps the previous candidate.
                if (newVolume < containerVolume)
                {
                    containerLengthW = containerLength;
                    containerWidthW = containerWidth;
                    containerHeightW = containerHeight;
                    break;
                }
                else
                {
                    if (packet.Width > containerWChecked) containerWChecked = packet.Width;
                    if (packet.Height > containerHChecked) containerHChecked = packet.Height;
                }
                containerVolume = newVolume;
                containerLength = lengthRange;
                containerWidth = widthRange;
                containerHeight = retHeight2;
            }
            // The flags record which stripes the kept corner actually grew into, whether or not
            // the walk stopped on a drop. These flags decide the offsets of the place point below.
            widthIncreased = horizontalBoundary >= Width - containerWChecked;
            heightIncreased = maxHorzizontalBoundary >= containerLength;
            lengthIncreased = maxTopBoundary >= containerLength;

            if (containerVolume > 0)
            {
                var container = new Container(containerLength, containerWidth, containerHeight, this);
                var placePoint = RelRightRearTop;
                // An axis along which the corner grew into a stripe gets no inward shift, so on
                // that side the corner reaches the parcel's outer wall. Only the axes that did not
                // grow are offset past their stripe.
                if (BackContainer != null && !lengthIncreased) placePoint.Y += BackContainer.Width;
                if (TopContainer != null && !heightIncreased) placePoint.Z -= TopContainer.Height;
                if (SideContainer != null && !widthIncreased) placePoint.X -= SideContainer.Length;
                container.Place(Axis.Length, Corner.RightRearTop, placePoint, false, false, this);
                container.Name = "CommonCorner";
                return container;
            }
            else
            {
                return null;
            }



        }

        /// <summary>
        /// container where remaining packets should be placed
        /// </summary>
        public IContainer CornerContainer { get; set; }
        /// <summary>
        /// tries place packet to free place in Corner Container and than to main container
        /// </summary>
        /// <param name="remainingPackets">packet to place</param>
        /// <param name="context">context with information for making random decisions</param>
        /// <returns></returns>
        internal List<IPacket> PlaceRemainingPacketsFromCorner(List<IPacket> remainingPackets, FoldingContext context)
        {

            // Tries the right-rear-top corner first, then right-front-top, then left-front-top,
            // and each pass receives only the packets the previous pass could not place.
            var corner = Corner.RightRearTop;
            List<IPacket> remainingPackets2 = PlaceRemainingPacketsFromCorner(remainingPackets, true, corner, context);
            if (remainingPackets2.Count > 0)
            {
                corner = Corner.RightFrontTop;
                // Movement is allowed only when no earlier pass placed anything. The check against
                // the original count means the third pass moves packets only if both earlier
                // passes placed none.
                var canMovePackets = remainingPackets2.Count == remainingPackets.Count;
                remainingPackets2 = PlaceRemainingPacketsFromCorner(remainingPackets2, canMovePackets, corner, context);
                if (remainingPackets2.Count > 0)
                {
                    corner = Corner.LeftFrontTop;
                    canMovePackets = remainingPackets2.Count == remainingPackets.Count;
                    remainingPackets2 = PlaceRemainingPacketsFromCorner(remainingPackets2, canMovePackets, corner, context);
                }
            }
            return remainingPackets2;
        }

        /// <summary>
        /// places packets to corner to free space
        /// </summary>
        /// <param name="remainingPackets">packet to place</param>
        /// <param name="corner">from which corner to start</param>
        /// <param name="context">context with information for making random decisions</param>
        /// <returns></returns>
        internal List<IPacket> PlaceRemainingPacketsFromCorner(List<IPacket> remainingPackets, bool canMovePackets, Corner corner, FoldingContext context)
        {
            // The returned list collects packets that fit none of the three rows, in the order
            // they were tried.
            List<IPacket> retValue = new List<IPacket>();
            //musim nekreirovat novy, protoze tohleto se pak pouzije pro dalsi rohy a ty nesmi prepisovat to co jiz bylo v rozich nalezeno
            PacketList packetList = new PacketList(remainingPackets);
            // Without movement the axis stays Height and no sorting happens. With movement the
            // context picks the axis, using Height as the default argument.
            var axis = Axis.Height;
            if (canMovePackets)
            {
                axis = context.GetNextAxisDecisionValue(Axis.Height, DecisionType.Orientation);
                switch (axis)
                {
                    case Axis.Length:
                        {
                            // The parcel's own packets are sorted along the chosen axis, and the
                            // back stripe is sorted the same way when it is a Container.
                            SortPacketsByLength();
                            break;
                        }
                    case Axis.Width:
                        {
                            SortPacketsByWidth();
                            break;
                        }
                    case Axis.Height:
                        {
                            SortPacketsByHeight();
                            break;
                        }
                }
            }
            if (BackContainer != null && BackContainer is Container && canMovePackets)
            {
                var cBackContainer = BackContainer as Container;
                switch (axis)
                {
                    case Axis.Length:
                        {
                            cBackContainer.SortPacketsByLength();
                            break;
                        }
                    case Axis.Width:
                        {
                            cBackContainer.SortPacketsByWidth();
                            break;
                        }
                    case Axis.Height:
                        {
                            cBackContainer.SortPacketsByHeight();
                            break;
                        }
                }
            }
            // Non-empty top and side stripes are first sorted, the top by width and the side by
            // height, and then MovePacketsToFrontSide is applied. Both steps happen only while
            // movement is allowed.
            if (TopContainer != null && !TopContainer.IsEmpty)
            {
                var cTopContainer = TopContainer as Container;
                if (canMovePackets)

                {
                    cTopContainer.SortPacketsByWidth();
                    cTopContainer.MovePacketsToFrontSide();
                }
            }
            if (SideContainer != null && !SideContainer.IsEmpty)
            {
                var cSideContainer = SideContainer as Container;
                if (canMovePackets)

                {
                    cSideContainer.SortPacketsByHeight();
                    cSideContainer.MovePacketsToFrontSide();
                }
            }
            var startPoint = getCorner(this, corner);
            var secondPoint = new SpacePoint(startPoint);
            var overLapInSecondRow = true;
            // A missing or empty corner container is replaced by a new Container built from this
            // parcel and anchored at its left-rear-bottom, so the rows start at the parcel's own
            // corner. Otherwise the rows start at the existing corner container's corner.
            if (CornerContainer==null || CornerContainer.IsEmpty)
            {
                if (CornerContainer != null) Containers.Remove(CornerContainer);
                CornerContainer = new Container(this, this);
                var container = CornerContainer as Container;
                CornerContainer.Name = corner.ToString() + "Corner";
                container.Place(Axis.Length, Corner.LeftRearBottom, RelLeftRearBottom, false, false, this);
                Containers.Add(CornerContainer);
            }
            else
            {
                startPoint = getCorner(CornerContainer, corner);
                // For an existing corner container the second row starts at the same point as the
                // first, instead of from a new SpacePoint as above.
                secondPoint = startPoint;
            }
            // The obstacles are captured once before the loop. Packets placed in this loop are
            // added to them as they are placed.
            List<IPlacedBox> spacesInAbsoluteCoordinates = GetPacketsInAbsoluteCoordinates(AllPackets);
            // With variations on and at least two packets, a context decision may swap the first
            // two packets, so repeated attempts can try a different placement order.
            if (context.Options.UseVariations)
            {
                if (packetList.Count > 1)
                {
                    var takeNext = context.GetNextBoolDecisionValue(20, DecisionType.TakeNext);
                    if (takeNext)
                    {
                        var margin = packetList[0];
                        packetList.RemoveAt(0);
                        packetList.Insert(1, margin);
                    }
                }
            }
            // Rows two and three start at the corner and are shifted only by the first packet
            // placed. Row two moves across Y by that packet's width and row three moves down Z by
            // its height. Example for RightRearTop with a first packet 30 × 20 × 10 placed at
            // (100, 0, 50): row one continues at (70, 0, 50), row two starts at (100, 20, 50) and
            // row three at (100, 0, 40).
            var thirdPoint = new SpacePoint(startPoint);
            bool overLapInThirdRow = false;
            for (int i = 0; i < packetList.Count; i++)
            {
                IPacket packet = packetList[i];
                PlacedPacket placedPacket = new PlacedPacket(packet);

                PlacingPoint firstPlacingPoint = new PlacingPoint() { Point = startPoint };
                PlacingPoint secondPlacingPoint = new PlacingPoint() { Point = secondPoint };
                PlacingPoint thirdPlacingPoint = new PlacingPoint() { Point = thirdPoint };

                // Row one is tried first. A fitting packet is anchored by the chosen corner, added
                // to CornerContainer, and its absolute box is appended to the obstacles so later
                // checks in this loop account for it.
                if (CanPlacePacketAt(placedPacket, firstPlacingPoint, corner, spacesInAbsoluteCoordinates, context))
                {
                    placedPacket.Place(Axis.Length, corner, startPoint, false, false, CornerContainer);
                    CornerContainer.Packets.Add(placedPacket);
                    spacesInAbsoluteCoordinates.Add(placedPacket.GetBoxInAbsoluteCoordinates());


                    if (corner == Corner.RightRearTop)
                    {
                        //pokud se da polozit na 0 vrstvu (horni), mozna se auto dostanu jeste o trochu dal i pro predni  a spodni vrstva
                        startPoint = new SpacePoint(startPoint.X - placedPacket.Length, startPoint.Y, startPoint.Z);
                        // overLapInSecondRow is true only until the first placement, so only the
                        // first packet sets the starting points of rows two and three.
                        if (overLapInSecondRow)
                        {
                            secondPoint = new SpacePoint(secondPoint.X, secondPoint.Y + placedPacket.Width, secondPoint.Z);
                            thirdPoint = new SpacePoint(thirdPoint.X, thirdPoint.Y, thirdPoint.Z - placedPacket.Height);
                        }
                    }
                    else if (corner == Corner.RightFrontTop)
                    {
                        startPoint = new SpacePoint(startPoint.X - placedPacket.Length, startPoint.Y, startPoint.Z);
                        if (overLapInSecondRow)
                        {
                            secondPoint = new SpacePoint(secondPoint.X, secondPoint.Y - placedPacket.Width, secondPoint.Z);
                            thirdPoint = new SpacePoint(thirdPoint.X, thirdPoint.Y, thirdPoint.Z - placedPacket.Height);
                        }
                    }
                    else if (corner == Corner.LeftFrontTop)
                    {
                        // From the left corner row one grows to the right, so X increases by the
                        // packet length.
                        startPoint = new SpacePoint(startPoint.X + placedPacket.Length, startPoint.Y, startPoint.Z);
                        if (overLapInSecondRow)
                        {
                            secondPoint = new SpacePoint(secondPoint.X, secondPoint.Y - placedPacket.Width, secondPoint.Z);
                            thirdPoint = new SpacePoint(thirdPoint.X, thirdPoint.Y, thirdPoint.Z - placedPacket.Height);
                        }
                    }

                    // Once any packet has been placed, rows two and three become available for the
                    // following packets.
                    overLapInSecondRow = false;
                }
                else if (!overLapInSecondRow && CanPlacePacketAt(placedPacket, secondPlacingPoint, corner, spacesInAbsoluteCoordinates, context))
                {
                    placedPacket.Place(Axis.Length, corner, secondPoint, false, false, CornerContainer);

                    if (corner == Corner.RightRearTop)
                    {
                        //pokud se da polozit na druhou vrstvu (zadni), mozna se auto dostanu jeste o trochu dal i pro spodni vrstva
                        secondPoint = new SpacePoint(secondPoint.X, secondPoint.Y + placedPacket.Width, secondPoint.Z);
                    }
                    else if (corner == Corner.RightFrontTop)
                    {
                        //pokud se da polozit na druhou vrstvu (zadni), mozna se auto dostanu jeste o trochu dal i pro spodni vrstva
                        secondPoint = new SpacePoint(secondPoint.X, secondPoint.Y - placedPacket.Width, secondPoint.Z);
                    }
                    else if (corner == Corner.LeftFrontTop)
                    {
                        //pokud se da polozit na druhou vrstvu (zadni), mozna se auto dostanu jeste o trochu dal i pro spodni vrstva
                        secondPoint = new SpacePoint(secondPoint.X, secondPoint.Y - placedPacket.Width, secondPoint.Z);
                    }
                    CornerContainer.Packets.Add(placedPacket);
                    spacesInAbsoluteCoordinates.Add(placedPacket.GetBoxInAbsoluteCoordinates());
                    overLapInSecondRow = false;
                }
                else if (!overLapInSecondRow && !overLapInThirdRow && CanPlacePacketAt(placedPacket, thirdPlacingPoint, corner, spacesInAbsoluteCoordinates, context))
                {
                    placedPacket.Place(Axis.Length, corner, thirdPoint, false, false, CornerContainer);
                    overLapInThirdRow = true;
                    CornerContainer.Packets.Add(placedPacket);
                    spacesInAbsoluteCoordinates.Add(placedPacket.GetBoxInAbsoluteCoordinates());
                    overLapInSecondRow = false;
                }
                else
                {
                    // Packets that fit nowhere are returned wrapped as PlacedPacket objects, not
                    // as the original IPacket instances.
                    retValue.Add(placedPacket);
                }
            }
            return retValue;
        }


        /// <summary>
        /// Maps the corner value to the matching corner point of the given container and returns a
        /// new SpacePoint built from it. Corner values without a case fall back to RightRearTop.
        /// </summary>
        private SpacePoint getCorner(IContainer container, Corner corner)
        {
            SpacePoint start = container.RightRearTop;
            switch (corner)
            {
                case Corner.RightRearTop:
                    {
                        start = container.RightRearTop;
                        break;
                    }
                case Corner.RightFrontTop:
                    {
                        start = container.RightFrontTop;
                        break;
                    }
                case Corner.LeftFrontTop:
                    {
                        start = container.LeftFrontTop;
                        break;
                    }
                case Corner.LeftRearTop:
                    {
                        start = container.LeftRearTop;
                        break;
                    }
                case Corner.RightRearBottom:
                    {
                        start = container.RightRearBottom;
                        break;
                    }
                case Corner.RightFrontBottom:
                    {
                        start = container.RightFrontBottom;
                        break;
                    }
                case Corner.LeftFrontBottom:
                    {
                        start = container.LeftFrontBottom;
                        break;
                    }
                case Corner.LeftRearBottom:
                    {
                        start = container.LeftRearBottom;
                        break;
                    }
            }
            return new SpacePoint(start);
        }

        /// <summary>
        /// Rebuilds the obstacle list from AllPackets on every call and passes a null context. The
        /// main-row helpers below call it once per candidate position, so each attempt walks every
        /// placed packet.
        /// </summary>
        internal bool CanPlacePacketAt(PlacedPacket packet, SpacePoint placePoint, Corner corner)
        {
            List<IPlacedBox> spacesInAbsoluteCoordinates = GetPacketsInAbsoluteCoordinates(AllPackets);
            var placingPoint = new PlacingPoint() { Point = placePoint };
            return CanPlacePacketAt(packet, placingPoint, corner, spacesInAbsoluteCoordinates, null);
        }

        #endregion
        #region packets placing with overlap avoiding


        /// <summary>
        /// Builds a new list of absolute boxes, so later additions to the result do not change
        /// AllPackets.
        /// </summary>
        private List<IPlacedBox> GetPacketsInAbsoluteCoordinates(List<IPlacedPacket> list)
        {
            List<IPlacedBox> retValue = new List<IPlacedBox>();
            foreach (var container in list)
            {
                var cnt = container.GetBoxInAbsoluteCoordinates();
                retValue.Add(cnt);
            }
            return retValue;
        }
        #endregion

        public PlaceListResult LastResult { get; set; }
        public int AttemptsCount { get; set; }


        #region Filling free space
        /// <summary>
        /// Tries to find spacein container and fill theusing packets
        /// </summary>
        /// <param name="packets">packets which should be used to fill
        /// free space in container</param>
        /// <param name="context">container</param>
        /// <returns>List of IPackets which were not placed
        /// (because of empty place)</returns>
        internal List<IPacket> FillInRemainingPlace(List<IPacket> packets, FoldingContext context)
        {
            // Packets go on top of or behind the main row first. The point-by-point free-space
            // scan runs only when FindEmptySpaces is set and something is still left.
            List<IPacket> retValue = new List<IPacket>();

            List<IPacket> remainingPackets = FillInRemainingPlaceInMainRow(packets, context);

            if (context.Options.FindEmptySpaces)
            {
                if (remainingPackets.Count > 0)
                {
                    //prozkoumat holy prostor prazdne pukry, protoze jsou v prvnim
                    remainingPackets = TryFindAndFillEmptySpace(remainingPackets, context.Options);
                }
            }
            retValue = remainingPackets;
            return retValue;
        }

        /// <summary>
        /// /tries to fill free space where no packet was placed
        /// </summary>
        /// <param name="packets">packets to fill free spaces</param>
        /// <param name="options">options</param>
        /// <returns>Not placed packets</returns>
        public List<IPacket> TryFindAndFillEmptySpace(List<IPacket> packets, FoldingOptions options)
        {
            // retValue starts as a copy of the input and shrinks as packets are placed. The
            // remaining packets are tried from the end of the list, and the scan returns as soon
            // as the list is empty.
            List<IPacket> retValue = new List<IPacket>();
            retValue.AddRange(packets);
            var monitor = new FreeSpaceMonitor(this);
            // The monitor is seeded with every placed packet in absolute coordinates, so only
            // genuinely empty points count as free.
            monitor.MarkUsedSpace(GetAllPacketsInAbsCoordinates(), true);
            //monitor muze pracovat v absolutnich kordinatech pro kazdi krok
            //ale managerz kontainerem musi pracovat v relativnich kordinatech
            var axisList = new Axis[] { Axis.Length, Axis.Width, Axis.Height };
            var vertical = new bool[] { false, true };

            //vypocita si volne misto a pokusi se ho zaplnit
            for (float x = LeftRearBottom.X; x < RightRearBottom.X; x++)
            {
                for (float y = LeftRearBottom.Y; y < LeftFrontBottom.Y; y++)
                {
                    for (float z = LeftRearBottom.Z; z < LeftRearTop.Z; z++)
                    {
                        SpacePoint newPoint = new SpacePoint(x, y, z);
                        if (monitor.IsFreePoint(newPoint))
                        {
                            for (int i = retValue.Count - 1; i >= 0; i--)
                            {
                                IPacket nextPacket = retValue[i];
                                var placed = false;
                                var placedPacket = new PlacedPacket(nextPacket);
                                // Each packet is tried in all three axis orientations, each with
                                // both values of the vertical flag. The first combination the
                                // monitor accepts wins.
                                foreach (var axis in axisList)
                                {
                                    foreach (var v in vertical)
                                    {
                                        placedPacket.Place(axis, Corner.LeftRearBottom, newPoint, v, this);
                                        if (monitor.CanBePlaced(placedPacket))
                                        {
                                            // Packets placed by this scan go into the parcel's own
                                            // Packets list and not into any corner container.
                                            Packets.Add(placedPacket);
                                            placed = true;
                                            break;
                                        }
                                    }
                                    if (placed)
                                    {
                                        break;
                                    }
                                }
                                if (placed)
                                {
                                    // Marking the packet's space keeps later points inside it from
                                    // being reported as free.
                                    monitor.MarkUsedSpace(placedPacket);
                                    // The scan jumps over the packet's height rounded up. Example:
                                    // a packet 2.3 high placed at z 10 moves z to 13, and the loop
                                    // increment then continues at 14.
                                    z += (float)Math.Ceiling(placedPacket.Height);
                                    retValue.RemoveAt(i);
                                    if (retValue.Count == 0) return retValue;
                                    break;
                                }
                            }
                        }
                    }
                }

            }

            return retValue;
        }

        /// <summary>
        /// Returns false at the first packet whose box IntersectsWithAny reports an overlap with
        /// the full list of absolute boxes, and true otherwise.
        /// </summary>
        private bool PerformOverlapCheck()
        {
            var packets = GetAllPacketsInAbsCoordinates();
            foreach (var container in packets)
            {
                IPlacedBox overlap;
                if (container.IntersectsWithAny(packets, out overlap))
                {
                    return false;
                }
            }
            return true;

        }
        #endregion
        #region remainning plce functionality


        /// <summary>
        /// tries place remainning packets in main row 
        /// </summary>
        /// <param name="packets">packets  to place</param>
        /// <param name="context">context used to generate random decisions</param>
        /// <returns></returns>
        internal List<IPacket> FillInRemainingPlaceInMainRow(List<IPacket> packets, FoldingContext context)
        {
            List<IPacket> retValue = new List<IPacket>();
            // Packets are tried in the order SortByLowerHeight gives them. Each one goes above the
            // main row if possible, else behind it, else into the returned leftovers.
            PacketList packetList = new PacketList(packets);
            packetList.SortByLowerHeight();
            if (TopContainer != null)//top container shoud be called other function used by stand-alone container
            {
                // The top stripe is rearranged only when it has no inner containers, no top
                // container of its own, or an empty one. The corner container's packets are passed
                // as extra obstacles so the moved packets do not enter the corner.
                if (TopContainer.Containers.Count == 0 || TopContainer.TopContainer==null || TopContainer.TopContainer.IsEmpty)
                {
                    var topContainer = TopContainer as Container;
                    List<IPlacedBox> extraPackets = new List<IPlacedBox>();
                    //pokud je uvnitr vrcholove kosticky dalsi kosticka, a ja do ni chci constere, nemuzu
                    if (CornerContainer != null)
                        extraPackets = CornerContainer.GetAllPacketsInAbsCoordinates();
                    topContainer.MovePacketsToUpSideIfPossible(extraPackets, this);
                }
            }
            foreach (IPacket packet in packetList)
            {
                //main function

                bool added = PlacePacketAboveMainRow(packet, context);
                if (!added) added = PlacePacketBehindMainRow(packet, context);
                if (!added) retValue.Add(packet);
            }
            return retValue;
        }

        /// <summary>
        /// Places single packet on top of packets in main row in direction from left to right
        /// </summary>
        /// <param name="packet">packet to place</param>
        /// <param name="context">context used to generate random decisions</param>
        /// <returns>true if placed</returns>
        internal bool PlacePacketAboveMainRow(IPacket packet, FoldingContext context)
        {
            // Walks the placed packets in list order and anchors the new packet's
            // left-front-bottom at each one's left-front-top. The first position free of overlaps
            // wins, and the placed packet joins Packets, so it can serve as a base in later calls.
            var corner = Corner.LeftFrontBottom;
            for (int i = 0; i < Packets.Count; i++)
            {
                var originPacket = Packets[i] as PlacedPacket;
                var startPoint = originPacket.LeftFrontTop;
                var placedPacket = new PlacedPacket(packet);
                if (CanPlacePacketAt(placedPacket, startPoint, corner))
                {
                    placedPacket.Place(Axis.Length, corner, startPoint, false, false, this);
                    Packets.Add(placedPacket);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places single packet after packets in main row in direction from left to right
        /// </summary>
        /// <param name="packet">packet to place</param>
        /// <param name="context">context used to generate random decisions</param>
        /// <returns></returns>
        internal bool PlacePacketBehindMainRow(IPacket packet, FoldingContext context)
        {
            // Anchors the new packet's left-front-bottom at each placed packet's left-rear-bottom,
            // so it sits directly behind that packet on the same floor and left edge. The first
            // position free of overlaps wins.
            var corner = Corner.LeftFrontBottom;
            for (int i = 0; i < Packets.Count; i++)
            {
                var originPacket = Packets[i] as PlacedPacket;
                var startPoint = originPacket.LeftRearBottom;
                var placedPacket = new PlacedPacket(packet);

                if (CanPlacePacketAt(placedPacket, startPoint, corner))
                {
                    placedPacket.Place(Axis.Length, corner, startPoint, false, false, this);
                    Packets.Add(placedPacket);
                    return true;
                }
            }
            return false;
        }

        #endregion remainning place    
    }
}
