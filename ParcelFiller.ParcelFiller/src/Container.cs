/*
 * Packs packets into a box-shaped container that can split its unused space into nested
 * sub-containers, using two filling methods. In row filling, AddPacket lays packets one after
 * another along X and tracks the remaining length and the widest and tallest packet so far. When a
 * packet no longer fits, Close cuts side, back and top sub-containers from the unused space and
 * sorts them by volume, and AddToSubContainer passes later packets down to the first one that
 * takes them. In corner filling, PlacePacketsFromCorner starts from a corner of the inner
 * container and keeps a list of candidate placing points. It tries each packet in up to six
 * orientations through CanPlacePacketAt and adds new points beside every placed packet.
 * Orientation and branch choices are drawn from a FoldingContext, and container coordinates are
 * centered, with RelToParent and RelToAbsolute mapping them up the chain of parent containers.
 */
namespace ParcelFiller.ParcelFiller 
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::ParcelFiller.ParcelInterfaces;
    /// <summary>
    /// A placed box inside its parent that holds its own packets plus the nested sub-containers
    /// Close creates; every Place call here passes this container, so positions are in its frame.
    /// </summary>
    public class Container : PlacedBox, IContainer {
        
        /// <summary>
        /// Stores the sizes in _OriginalDimensions while the rotation list is still empty. A
        /// distinct inner box is wrapped in its own Container that shares this container's parent,
        /// so InnerContainer can return it. An inner box that is the same object as box is not
        /// wrapped, because wrapping it would recurse without end.
        /// </summary>
        public Container(IBox box, IContainer parent) : base(box) {
            _OriginalDimensions = new Dimensions(_dimensions);
            _parent = parent;
            if (box.InnerBox != null && box.InnerBox != box) _innerBox = new Container(box.InnerBox, parent);
        }

        /// <summary>
        /// Builds a Box of the given sizes and passes it to the main constructor.
        /// </summary>
        public Container(float length, float width, float height, IContainer parent) : this(new Box(length, width, height, true),parent) { }
        
        /// <summary>
        /// The Rotate overrides in this class never change these sizes, so OriginalLength,
        /// OriginalWidth, OriginalHeight and the Rel* corners keep the frame the container was
        /// built in.
        /// </summary>
        protected Dimensions _OriginalDimensions; //Origional Dimensions 
        /// <summary>
        /// Center used together with _OriginalDimensions by the getRel* helpers to compute corner
        /// points.
        /// </summary>
        protected SpacePoint _OriginalCenter;
        
        /// <summary>
        /// Sub-containers created by Close, kept in ascending volume order by ContainerComparer.
        /// </summary>
        private List<IContainer> _Containers = new List<IContainer>();
        /// <summary>
        /// Length still free along the row in AddPacket. It is reset to OriginalLength on the first
        /// packet and reduced by each placed length plus spacing.
        /// </summary>
        private float _remainingLength;
        /// <summary>
        /// Packets placed directly in this container; packets in sub-containers are kept in those
        /// containers.
        /// </summary>
        private List<IPlacedPacket> _Packets = new List<IPlacedPacket>();
        private IContainer _parent;
        /// <summary>
        /// Each of these three references stays null when Close did not split the space or when the
        /// piece's smallest side was under 2.
        /// </summary>
        private Container _sideContainer = null;
        private Container _backContainer = null;
        private Container _topContainer = null;
        /// <summary>
        /// Set when the first packet of the row was placed height-wise; later AddPacket calls keep
        /// that mode for the rest of the row.
        /// </summary>
        private bool _startedOnHeight = false;
        /// <summary>
        /// Used length for corner filling; MaxUsedLength returns it unless the filling method is
        /// FillMainRow.
        /// </summary>
        private float _MaxUsedLength = 0;
        /// <summary>
        /// Largest packet width and height so far. Close sizes the sub-containers from them, and
        /// TryPlaceInPoint also raises them through MaxUsedWidth and MaxUsedHeight.
        /// </summary>
        private float _maxWidth = 0;
        private float _maxHeight = 0;
        /// <summary>
        /// Once true, AddPacket sends every packet to the sub-containers.
        /// </summary>
        private bool _isClosed = false;
        protected event EventHandler OnFilled;

        public string Name { get; set; }

        public IContainer ParentContainer { get { return _parent; } }
        /// <summary>
        /// Returns the wrapped inner container, or this container when there is none. An inner box
        /// that is not an IContainer throws.
        /// </summary>
        public IContainer InnerContainer
        {
            get
            {
                if (_innerBox is IContainer) return (IContainer)_innerBox;
                if (_innerBox != null) throw new InvalidCastException("_innerBox is not IContainer!");
                return this;
            }
        }

        /// <summary>
        /// Replaces the inner container with a new, empty one smaller by the given amounts. For
        /// example, an inner 100x50x40 shrunk by (10, 5, 4) becomes 90x45x36. The new one gets this
        /// container's parent.
        /// </summary>
        public override void Shrink(float l, float w, float h) {
            _innerBox = new Container(InnerBox.Length - l, InnerBox.Width - w, InnerBox.Height - h, _parent);
        }

        public IContainer TopContainer { get { return _topContainer; } }
        public IContainer BackContainer { get { return _backContainer; } }
        public IContainer SideContainer { get { return _sideContainer; } }

        /// <summary>
        /// Axes of all rotations applied to this container, in order; ApplyRotations replays them
        /// to map points and sizes into the parent's frame.
        /// </summary>
        private List<Axis> _rotations = new List<Axis>();


        /// <summary>
        /// Each Rotate override records its axis after rotating, so RelToParent applies the same
        /// sequence of turns.
        /// </summary>
        public override void RotateX()
        {
            base.RotateX();
            _rotations.Add(Axis.X);
            CornersChanged();
        }

        public override void RotateY()
        {
            base.RotateY();
            _rotations.Add(Axis.Y);
            CornersChanged();
        }

        public override void RotateZ()
        {
            base.RotateZ();
            _rotations.Add(Axis.Z);
            CornersChanged();
        }

        /// <summary>
        /// Holds only the vector most recently passed to Move, not a running total.
        /// </summary>
        private SpacePoint _moveVector = new SpacePoint(0,0,0);

        public override void Move(SpacePoint vector)
        {
            base.Move(vector);
            _moveVector = vector;
        }
        
        /// <summary>
        /// Each Rel* getter computes one corner from _OriginalCenter and _OriginalDimensions. The
        /// setter moves the container by getDiff of the wanted and the current corner.
        /// </summary>
        public SpacePoint RelLeftFrontBottom { get { return getRelLeftFrontBottom(); } set { SpacePoint diff = getDiff(value, RelLeftFrontBottom); Move(diff); } }
        public SpacePoint RelRightFrontBottom { get { return getRelRightFrontBottom(); } set { SpacePoint diff = getDiff(value, RelRightFrontBottom); Move(diff); } }
        public SpacePoint RelLeftRearBottom { get { return getRelLeftRearBottom(); } set { SpacePoint diff = getDiff(value, RelLeftRearBottom); Move(diff); } }
        public SpacePoint RelRightRearBottom { get { return getRelRightRearBottom(); } set { SpacePoint diff = getDiff(value, RelRightRearBottom); Move(diff); } }
        public SpacePoint RelLeftFrontTop { get { return getRelLeftFrontTop(); } set { SpacePoint diff = getDiff(value, RelLeftFrontTop); Move(diff); } }
        public SpacePoint RelRightFrontTop { get { return getRelRightFrontTop(); } set { SpacePoint diff = getDiff(value, RelRightFrontTop); Move(diff); } }
        public SpacePoint RelLeftRearTop { get { return getRelLeftRearTop(); } set { SpacePoint diff = getDiff(value, RelLeftRearTop); Move(diff); } }
        public SpacePoint RelRightRearTop { get { return getRelRightRearTop(); } set { SpacePoint diff = getDiff(value, RelRightRearTop); Move(diff); } }

        public float OriginalLength { get { return _OriginalDimensions.Length; } }
        public float OriginalWidth { get { return _OriginalDimensions.Width; } }
        public float OriginalHeight { get { return _OriginalDimensions.Height; } }
        
        /// <summary>
        /// Treats the point as an offset from Center, rotates it by every recorded rotation in
        /// order and adds Center. With no rotations, offset (1, 2, 3) and Center (10, 0, 5) give
        /// (11, 2, 8).
        /// </summary>
        public SpacePoint RelToParent(SpacePoint point) {
            Dimensions rotatePoint = ApplyRotations(new Dimensions(point.X, point.Y, point.Z));
            SpacePoint absCenter = new SpacePoint(Center.X + rotatePoint.Length, Center.Y + rotatePoint.Width, Center.Z + rotatePoint.Height);
            return absCenter;
        }

        /// <summary>
        /// A size is only rotated; no translation applies to it.
        /// </summary>
        public Dimensions RelToParent(Dimensions ownDimensions)
        {
            Dimensions dim = ApplyRotations(ownDimensions);
            return dim;
        }

        public SpacePoint RelToAbsolute(SpacePoint point)
        {
            return RelToAbsolute(point, true);
        }

        /// <summary>
        /// With isRelative false, the point is taken to be in the parent's frame already, so this
        /// container's own transform is skipped. Each ancestor then applies its RelToParent up to
        /// the root, whose ParentContainer is null.
        /// </summary>
        public SpacePoint RelToAbsolute(SpacePoint point, bool isRelative)
        {
            SpacePoint absCenter = point;
            if (isRelative) absCenter = RelToParent(absCenter);
            for (IContainer up = ParentContainer; up != null; up = up.ParentContainer)
            {
                absCenter = up.RelToParent(absCenter);
            }
            return absCenter;
        }

        /// <summary>
        /// Same upward walk for sizes, so only the rotations of this container and of each ancestor
        /// change the result.
        /// </summary>
        public Dimensions RelToAbsolute(Dimensions dimensions)
        {
            Dimensions absDimension = RelToParent(dimensions);
            for (IContainer up = ParentContainer; up != null; up = up.ParentContainer)
            {
                absDimension = up.RelToParent(absDimension);
            }
            return absDimension;
        }

        /// <summary>
        /// The getRel* helpers differ only in which corner of the original center and sizes they
        /// return.
        /// </summary>
        private SpacePoint getRelLeftFrontBottom()
        {
            return getLeftFrontBottom(_OriginalCenter, _OriginalDimensions);
        }

        private SpacePoint getRelRightFrontBottom()
        {
            return getRightFrontBottom(_OriginalCenter, _OriginalDimensions);
        }
        private SpacePoint getRelLeftRearBottom()
        {
            return getLeftRearBottom(_OriginalCenter, _OriginalDimensions);
        }

        private SpacePoint getRelRightRearBottom()
        {
            return getRightRearBottom(_OriginalCenter, _OriginalDimensions);
        }
        private SpacePoint getRelLeftFrontTop()
        {
            return getLeftFrontTop(_OriginalCenter, _OriginalDimensions);
        }
        private SpacePoint getRelRightFrontTop()
        {
            return getRightFrontTop(_OriginalCenter, _OriginalDimensions);
        }
        private SpacePoint getRelLeftRearTop()
        {
            return getLeftRearTop(_OriginalCenter, _OriginalDimensions);
        }
        private SpacePoint getRelRightRearTop()
        {
            return getRightRearTop(_OriginalCenter, _OriginalDimensions);
        }
        

        /// <summary>
        /// Both properties return the live lists, so callers that add or sort change this container
        /// directly.
        /// </summary>
        public List<IContainer> Containers { get { return _Containers; } }
        public List<IPlacedPacket> Packets { get { return _Packets; } }
        
        /// <summary>
        /// Builds a new list on each call: own packets first, then each sub-container's AllPackets
        /// in Containers order, depth-first.
        /// </summary>
        public List<IPlacedPacket> AllPackets {
            get
            {
                List<IPlacedPacket> result = new List<IPlacedPacket>();
                result.AddRange(_Packets);
                foreach (IContainer container in Containers) {
                    result.AddRange(container.AllPackets);
                }
                return result;
            }
        }

        /// <summary>
        /// True only when neither this container nor any nested sub-container holds a packet.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (_Packets.Count > 0) return false;
                foreach (IContainer container in Containers)
                {
                    if (!container.IsEmpty) return false;
                }
                return true;
            }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
            protected set { _isClosed = value; }
        }

        /// <summary>
        /// An open container is never finished. A closed one is finished when all its
        /// sub-containers are, and a closed container with no sub-containers is finished because
        /// TrueForAll on an empty list returns true.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                if (IsClosed) return Containers.TrueForAll(item => item.IsFinished);
                return false;
            }
        }

        public float FilledVolume { get { return getFilledVolume(); } }
        /// <summary>
        /// With Volume 1000 and 250 filled this gives 25. A container with zero volume reports 100
        /// instead of dividing by zero.
        /// </summary>
        public double FilledVolumePercentage { get { if (Volume > 0) return 100.0 * FilledVolume / Volume; else return 100.0; } }

        public double Weight { get { return getWeight(); } }

        /// <summary>
        /// The foreach casts each packet to IBoxWithWeight, so every packet in the tree must
        /// implement it or an InvalidCastException is thrown.
        /// </summary>
        private double getWeight()
        {
            double sum = 0.0;
            foreach (IBoxWithWeight packet in AllPackets)
            {
                sum += packet.Weight;
            }
            return sum;

        }

        /// <summary>
        /// Row filling places packets one after another along X, choosing each orientation from
        /// context decisions with a fixed fallback order. Once the row is closed, packets go to the
        /// sub-containers. Returns false when the packet fits neither here nor in any
        /// sub-container.
        /// </summary>
        internal bool AddPacket(IPacket packet, FoldingContext context)
        {
            bool first = false;
            // The first packet of a row restores the full length; later calls keep the running
            // remainder.
            if (_Packets.Count == 0)
            {
                first = true;
                _remainingLength = OriginalLength;
            }
            if (!IsClosed)
            {
                // A packet whose Height exceeds the remaining length closes the row. When less
                // than half the Width is left, an UnfinishMainRow decision drawn with value 20 can
                // close it early even though the packet would fit. For example, with Width 60 and
                // 25 left, the decision is drawn.
                Boolean isOverflow = packet.Height > _remainingLength;
                if (!isOverflow && _remainingLength < Width / 2.0)
                {
                    if (context.GetNextBoolDecisionValue(20, DecisionType.UnfinishMainRow))
                        isOverflow = true;
                }
                if (isOverflow)
                    Close(context);
            }
            // A closed row takes no packets directly, whether it closed just now or earlier.
            if (IsClosed)
            {
                bool added = AddToSubContainer(packet, context);
                return added;
            }

            // The packet starts at the last packet's right-front-bottom corner, or at the
            // container's left-front-bottom when empty, then moves on by the configured spacing.
            SpacePoint leftFrontBottomOffset = getFirstFreeFrontBottomPosition();
            leftFrontBottomOffset.X += context.Options.SpacesBetweenPacking;

            //add
            PlacedPacket placedPacket = new PlacedPacket(packet);

            placedPacket.SortSizes();// to be sure Length > Width > Height

            // lengthFits stands the packet with its Height along the row, and heightFits puts its
            // Width along the row; both also check the other two sides against the original
            // cross-section. widthFits puts the Length along the row and checks nothing else.
            Boolean lengthFits = (packet.Length <= OriginalWidth && packet.Width <= OriginalHeight && packet.Height <= _remainingLength);
            Boolean heightFits = (packet.Length <= OriginalWidth && packet.Height <= OriginalHeight && packet.Width <= _remainingLength);

            Boolean widthFits = packet.Length <= _remainingLength;
            Boolean lengthFitsHeight = packet.Length <= Height;
            Boolean placed = false;

            // On each call with options set, the OnCant (70) and LengthWise (10) decisions are
            // drawn in that order whether or not their values are used. FirstHeightWise (20) is
            // drawn only for a first packet whose Length fits within Height while height-wise mode
            // is not already set.
            if (context.Options != null)
            {
                Boolean needHeightPlacement = context.GetNextBoolDecisionValue(70, DecisionType.OnCant);

                Boolean needMainRowPlacement = context.GetNextBoolDecisionValue(10, DecisionType.LengthWise);
                
                
                // Height-wise mode is chosen only on the first packet of the row. _startedOnHeight
                // then keeps later packets in this mode.
                var startHieght = _startedOnHeight || (first && lengthFitsHeight && context.GetNextBoolDecisionValue(20, DecisionType.FirstHeightWise));
                if (startHieght && first) _startedOnHeight = true;
                if (!startHieght)
                {
                    // When the row is not lengthwise, the packet is placed with its Width along
                    // the row (Axis.Y, not on cant) only if the OnCant decision is false and
                    // heightFits holds; otherwise the fallback chain below decides.
                    if (!needMainRowPlacement)
                    {
                        if (!needHeightPlacement && heightFits)
                        {
                            placedPacket.Place(Axis.Y, Corner.LeftFrontBottom, leftFrontBottomOffset, false, this);
                            _Packets.Add(placedPacket);
                            placed = true;
                        }
                    }
                    else
                    {
                        // Lengthwise puts the Length along the row via Axis.X, on cant when the
                        // packet Width fits the original height.
                        if (widthFits)
                        {
                            if (packet.Width <= OriginalHeight)
                                placedPacket.Place(Axis.X, Corner.LeftFrontBottom, leftFrontBottomOffset, true, this);
                            else
                                placedPacket.Place(Axis.X, Corner.LeftFrontBottom, leftFrontBottomOffset, false, this);
                            _Packets.Add(placedPacket);
                            placed = true;
                        }
                    }

                }
                else { 
                    // Height-wise placement uses Axis.Z. The on-cant variant needs the placed
                    // Width to fit the remaining length; the other needs the placed Height within
                    // the remaining length and the placed Width within OriginalWidth.
                    if (needMainRowPlacement && placedPacket.Width <= _remainingLength)
                    {
                        placedPacket.Place(Axis.Z, Corner.LeftFrontBottom, leftFrontBottomOffset, true, this);
                        placed = true;
                    }
                    else if (placedPacket.Height <= _remainingLength && placedPacket.Width <= OriginalWidth)
                    {
                        placedPacket.Place(Axis.Z, Corner.LeftFrontBottom, leftFrontBottomOffset, false, this);
                        placed = true;
                    }
                    if (placed)  _Packets.Add(placedPacket);
                }
            }

            // When no decision-driven placement happened, the fits are tried in the order
            // lengthFits, heightFits, widthFits.
            if(!placed) 
            { 
                if (lengthFits)
                {
                    placedPacket.Place(Axis.Y, Corner.LeftFrontBottom, leftFrontBottomOffset, true, this);
                    _Packets.Add(placedPacket);
                }
                else if (heightFits)
                {
                    placedPacket.Place(Axis.Y, Corner.LeftFrontBottom, leftFrontBottomOffset, false, this);
                    _Packets.Add(placedPacket);
                }
                else if(widthFits)
                {
                    if (packet.Width <= OriginalHeight)
                        placedPacket.Place(Axis.X, Corner.LeftFrontBottom, leftFrontBottomOffset, true, this);
                    else 
                        placedPacket.Place(Axis.X, Corner.LeftFrontBottom, leftFrontBottomOffset, false, this);
                    _Packets.Add(placedPacket);
                }
                else
                {
                    // Nothing fits here, so the row is closed and the packet is offered to the new
                    // sub-containers. If Close made none, the packet is refused.
                    if (!IsClosed)
                    {
                        Close(context);
                        if ((Containers).Count > 0)
                        {
                            bool added = AddToSubContainer(packet, context);
                            return added;
                        }
                    }
                return false;
                }
            }
            // Charges the placed length plus spacing against the row: 100 remaining, length 20 and
            // spacing 2 leave 78. The widest and tallest packets so far later size Close's
            // sub-containers.
            float offset = context.Options.SpacesBetweenPacking;
            _remainingLength -= placedPacket.Length + offset;
            if (placedPacket.Width > _maxWidth) _maxWidth = placedPacket.Width;
            if (placedPacket.Height > _maxHeight) _maxHeight = placedPacket.Height;
            IPlacedPacket absolute = placedPacket.GetBoxInAbsoluteCoordinates() as IPlacedPacket;
            return true;
        }







        /// <summary>
        /// Returns a new SpacePoint built from the requested corner of container. A Corner value
        /// that matches no case yields RightRearTop.
        /// </summary>
        protected static SpacePoint getCorner(IContainer container, Corner corner)
        {
            SpacePoint rt = container.RightRearTop;
            switch (corner)
            {
                case Corner.RightRearTop:
                    rt = container.RightRearTop;
                    break;
                case Corner.RightFrontTop:
                    rt = container.RightFrontTop;
                    break;
                case Corner.LeftFrontTop:
                    rt = container.LeftFrontTop;
                    break;
                case Corner.LeftRearTop:
                    rt = container.LeftRearTop;
                    break;
                case Corner.RightRearBottom:
                    rt = container.RightRearBottom;
                    break;
                case Corner.RightFrontBottom:
                    rt = container.RightFrontBottom;
                    break;
                case Corner.LeftFrontBottom:
                    rt = container.LeftFrontBottom;
                    break;
                case Corner.LeftRearBottom:
                    rt = container.LeftRearBottom;
                    break;
            }
            return new SpacePoint(rt);
        }

        internal Logger Logger { get; set; }

        /// <summary>
        /// Writes only when a Logger is set. Callers also test Logger first, so the format strings
        /// are not built when logging is off.
        /// </summary>
        private void Log(string message)
        {
            if (Logger != null)
                Logger.Write(message);
        }



        /// <summary>
        /// Order of orientations tried after any decision-driven one: X, Y, X on cant, Y on cant,
        /// Z, Z on cant. When several fit, the earlier entry wins.
        /// </summary>
        static Tuple<Axis, bool>[] AXIS_CANT_COMBINATIONS = new Tuple<Axis, bool>[] { new Tuple<Axis, bool>(Axis.X, false), new Tuple<Axis, bool>(Axis.Y, false), new Tuple<Axis, bool>(Axis.X, true), new Tuple<Axis, bool>(Axis.Y, true), new Tuple<Axis, bool>(Axis.Z, false), new Tuple<Axis, bool>(Axis.Z, true) };

        /// <summary>
        /// Corner filling places one packet per pass at the first candidate point where it fits and
        /// grows new points beside it. It stops when a pass places nothing or MaxCount is reached.
        /// Returns the packets left over, in reverse packetList order.
        /// </summary>
        internal List<IPacket> PlacePacketsFromCorner(PacketList packetList, bool canMovePackets, Corner initialCorner, FoldingContext context)
        {
            List<IPacket> unplacedPackets = new List<IPacket>();

            // From here on, MaxUsedLength returns the value TryPlaceInPoint stores rather than a
            // value derived from the row.
            FillingMethod = EnumFillingMethod.FillFromCorner;

            // Eight octant lists for the quadrant collision check, filled only with packets placed
            // during this call.
            List<PlacedPacket>[] boxesInQuadrants = InitBoxesInQuadrants();

            InitialPoint = getCornerPoint(initialCorner);

            Axis maxUsedAxis = Axis.Z;
            // When packets may move, the container's own row and the back container are re-sorted
            // and re-laid along the axis picked by an Orientation decision. Non-empty top and side
            // containers are also re-sorted and pushed to their front side. This changes the
            // positions of packets placed earlier, before corner filling starts.
            if (canMovePackets)
            {
                maxUsedAxis = context.GetNextAxisDecisionValue(Axis.Z, DecisionType.Orientation);
                switch (maxUsedAxis)
                {
                    case Axis.X:
                        SortPacketsByLength();
                        break;

                    case Axis.Y:
                        SortPacketsByWidth();
                        break;
                    case Axis.Z:
                        SortPacketsByHeight();
                        break;
                }
                if (BackContainer != null && BackContainer is Container)
                {
                    Container bc = (Container)BackContainer;
                    switch (maxUsedAxis)
                    {
                        case Axis.X:
                            bc.SortPacketsByLength();
                            break;
                        case Axis.Y:
                            bc.SortPacketsByWidth();
                            break;
                        case Axis.Z:
                            bc.SortPacketsByHeight();
                            break;
                    }
                }
                if (TopContainer != null && !TopContainer.IsEmpty)
                {
                    Container top = (Container)TopContainer;
                    top.SortPacketsByWidth();
                    top.MovePacketsToFrontSide();
                }

                if (SideContainer != null && ! SideContainer.IsEmpty)
                {
                    Container side = (Container)SideContainer;
                    side.SortPacketsByHeight();
                    side.MovePacketsToFrontSide();
                }
            }

            // The first placing point is the chosen corner of the inner container.
            SpacePoint innerPoint = getCorner(InnerContainer, initialCorner);

            PlacingPointList placingPoints = new PlacingPointList(context.Options.PreferXYAxis);
            bool twoCorners = context.Options.StartFromTwoCorners;
            // Starting from two corners needs both the option and an AddOppositeCorner decision;
            // the opposite point is added before the initial one.
            if (twoCorners)
            {
                twoCorners = context.GetNextBoolDecisionValue(50, DecisionType.AddOppositeCorner);
            }
            Corner oppositeCorner = getOppositeCornerHorizontally(initialCorner);
            if (twoCorners) 
            { 
                SpacePoint innerOppositePoint = getCorner(InnerContainer, oppositeCorner);
                placingPoints.Add(innerOppositePoint, oppositeCorner, "-0");
            }
            placingPoints.Add(innerPoint, initialCorner, "0");

            // Unit directions that point away from each start corner; points grown from the
            // opposite corner use its own directions.
            Direction3D straitDirection = GetDirectionsFromCorner(initialCorner);
            Direction3D oppositeDirection = GetDirectionsFromCorner(oppositeCorner);

            // Packets already in this container and its sub-containers are the starting obstacles
            // for the flat-list collision check.
            List<IPlacedPacket> allPlaced = AllPacketsInContainerCoordinates;
            PlacedBoxList boxesSimpleContainer = new PlacedBoxList(allPlaced.Cast<IPlacedBox>().ToList());

            if (context.Options.UseDistanceFromInitPoint) boxesSimpleContainer.SortByMaxDistance(InitialPoint);

            // A TakeNext decision may swap the first two packets before the run starts.
            bool swithcfirstWithNext = context.GetNextBoolDecisionValue(20, DecisionType.TakeNext);
            if (swithcfirstWithNext && packetList.Count > 1)
            {
                // Moves the first packet to second place. This needs at least two packets in
                // packetList, so it is skipped otherwise.
                IPacket packet = packetList[0];
                packetList.RemoveAt(0);
                packetList.Insert(1, packet);
            }
            // The list is reversed so the loop, which runs from the last index down, still takes
            // packets in packetList order and can remove the current one by index without shifting
            // those still to visit.
            unplacedPackets.AddRange(packetList);
            unplacedPackets.Reverse();
            IBox MinSize = new Box(1,1,1,true);
            // The minimal packet combines the smallest sizes among the unplaced packets and is
            // used to test whether a point can still take anything.
            MinSize = GetMinSize(unplacedPackets);
            Packet minpacket = new Packet("minimal", MinSize.Length, MinSize.Width, MinSize.Height, 0.0f, true);
            PlacedPacket minplacedPacket = new PlacedPacket(minpacket);


            int passNumber = 0;
            int attempts = 0;
            int testDecisionCounter = 0;

            // Each pass starts again from the first remaining packet with a fresh
            // PlacedPacketAtPointList and ends after its first successful placement.
            while (true)
            {
                passNumber++;
                bool foundAny = false;

                PlacedPacketAtPointList placedPackets = new PlacedPacketAtPointList();

                for (int index = unplacedPackets.Count - 1; index >= 0; index--)
                {
                    bool usedNext = false;

                    // A TakeNext decision skips a packet for this pass only; later passes try it
                    // again.
                    if (index > 0)
                    {
                        usedNext = context.GetNextBoolDecisionValue(30, DecisionType.TakeNext);
                        if (usedNext) index--;
                    }

                    // Stops once the obstacle list, which holds the packets already there plus
                    // those placed in this call, reaches MaxCount.
                    if (context.Options.MaxCount > 0 && boxesSimpleContainer.Count == context.Options.MaxCount)
                        return unplacedPackets;
                    
                    IPacket packet = unplacedPackets[index];
                    PlacedPacket currPlacingPacket = new PlacedPacket(packet);
                    currPlacingPacket.InitialPoint = InitialPoint;
                    currPlacingPacket.InitialCornerOfContainer = initialCorner;
                    bool placed = false;

                    int switchPoint = -1;

                    // Tries the points in list order and stops at the first one where the packet
                    // fits.
                    for (int i = 0; i < placingPoints.Count; i++)
                    {
                        attempts++;
                        var ix = i;

                        // With point switching on, a TryNextPoint decision (50 when fewer than 10
                        // points, otherwise 20) may try point i+1 before point i. The decision is
                        // only drawn when no swap is pending and i is not the last point.
                        if (context.Options.UsePointsSwitching && i < placingPoints.Count-1 && switchPoint == -1)
                        {
                            int decisionValue = 20;
                            if (placingPoints.Count < 10) decisionValue = 50;
                            bool needPointSwitch = context.GetNextBoolDecisionValue(decisionValue, DecisionType.TryNextPoint);
                            if (needPointSwitch)
                            {
                                switchPoint = i;
                                // The next point is tried now in place of point i. Point i is
                                // skipped for now and retried on the next pass through the else
                                // branch, which reads switchPoint.
                                ix = i + 1;
                            }
                        } else
                        {
                            if (switchPoint != -1)
                            {
                                ix = switchPoint;
                                switchPoint = -1;
                            }
                        }

                        // ix differs from i only while a point switch is in effect.
                        placed = TryPlaceInPoint(packet, currPlacingPacket, placingPoints, ix, oppositeCorner, straitDirection, oppositeDirection, boxesSimpleContainer, placedPackets, context, boxesInQuadrants);
                        if (placed)
                        {
                            foundAny = true;
                            // The placed packet leaves the unplaced list and becomes an obstacle
                            // for the flat-list check.
                            unplacedPackets.RemoveAt(index);
                            boxesSimpleContainer.Add(currPlacingPacket);
                            break;
                        }
                    }// for placing

                    // Every PointsEliminationFrequency-th successful placement prunes the points
                    // that can no longer take the minimal packet.
                    if (placed)
                    {
                        testDecisionCounter++;
                        bool testInaccessible = (context.Options.EliminateInaccessiblePoints && testDecisionCounter == context.Options.PointsEliminationFrequency);
                        if (testInaccessible)
                        {
                            testDecisionCounter = 0;
                            RemoveInaccessiblePoints(context, boxesInQuadrants, placingPoints, oppositeCorner, straitDirection, oppositeDirection, boxesSimpleContainer, minplacedPacket);
                        }
                    }

                    if (placed)
                    {
                        break;
                    }
                }//for all packets

                // A pass with no placement ends the run. Otherwise, points already tried with
                // every remaining packet are dropped before the next pass.
                if (!foundAny) break;
                 if (unplacedPackets.Count > 0) 
                    placingPoints.RemoveAllTested(unplacedPackets);
            } // while
            return unplacedPackets;
        }


        

        /// <summary>
        /// Tries one packet at one placing point, at most once per pair. On success it records the
        /// packet, updates the used extents and octant lists, and replaces the point with up to
        /// three new points beside the packet.
        /// </summary>
        private bool TryPlaceInPoint(IPacket packet, PlacedPacket placedPacket, PlacingPointList placingPoints, int selectedPointIndex,
            Corner oppositeCorner, Direction3D straitDirection, Direction3D oppositeDirection, PlacedBoxList allPlacedBoxes, PlacedPacketAtPointList placedList,
            FoldingContext context, List<PlacedPacket>[] boxesInQuadrants)
        {
            PlacingPoint placePoint = placingPoints[selectedPointIndex];
            bool placed = false; 
            SpacePoint point = placePoint.Point;
            Corner pointCorner = placePoint.Corner;
            bool wasChecked = false;
            // Here wasChecked is true when the pair has not been tried yet; the point is then
            // marked so later passes skip this packet there.
            wasChecked = !placePoint.WasChecked(packet);
            Axis usedAxis = Axis.X;
            bool useOnCant = false;
            if (wasChecked) 
            { 
                placePoint.SetChecked(packet);
                context.PlacePacketAttempt ++;
                if (Logger != null) Log(string.Format("..{3}: Trying place packet \"{0}\" at point {1} [{2}]", packet.Name, placePoint.Name, placePoint.Point.ToString(), context.PlacePacketAttempt));
                // The orientation reported by the quadrant check is used only in the log message
                // below.
                if (!context.Options.UseQuadrants) wasChecked = CanPlacePacketAt(placedPacket, placePoint, pointCorner, allPlacedBoxes, context);
                else wasChecked = CanPlacePacketAt(placedPacket, placePoint, pointCorner, boxesInQuadrants, context, false, out usedAxis, out useOnCant);
            }
            if (wasChecked)
            {
                placedPacket.Place(Axis.X, pointCorner, point, false, false, this);
                if (Logger != null) Log(string.Format("Packet \"{0}\" placed at point {1}: [{2}], Center: [{3}], LeftRearBottom: [{4}], axis: {5}, onCant: {6}, Length: {7}, Width: {8}, Height: {9}",
                    placedPacket.Name, placePoint.Name, point.ToString(), placedPacket.Center.ToString(), placedPacket.LeftRearBottom.ToString(), usedAxis.ToString(), useOnCant.ToString(), placedPacket.Length, placedPacket.Width, placedPacket.Height));
                Packets.Add(placedPacket);
                    placedList.Add(placePoint, placedPacket);
                // Used extents are measured from the container's minimum side because coordinates
                // are centered. Length 100 and a packet reaching X = 20 give a used length of 70.
                if (Length / 2f + placedPacket.MaxX > MaxUsedLength)
                    MaxUsedLength = placedPacket.MaxX + Length / 2f;
                if (Width / 2f + placedPacket.MaxY > MaxUsedWidth)
                    MaxUsedWidth = placedPacket.MaxY + Width / 2f;
                if (Height / 2f + placedPacket.MaxZ > MaxUsedHeight)
                    MaxUsedHeight = placedPacket.MaxZ + Height  /2f;

                // The packet joins every octant list its corners reach, so later quadrant checks
                // in those octants see it.
                if (context.Options.UseQuadrants)
                {
                    bool[] affectedQuadrants = getAffectedQuadrants(placedPacket);
                    List<List<PlacedPacket>> affectedList = getPacketsInQuadrants(boxesInQuadrants, affectedQuadrants);
                    foreach (List<PlacedPacket> plist in affectedList)
                    {
                        plist.Add(placedPacket);
                    }
                }

                int dY = straitDirection.dY;
                int dX = straitDirection.dX;
                int dZ = straitDirection.dZ;
                // Points that came from the opposite corner grow in that corner's directions.
                if (pointCorner == oppositeCorner)
                {
                    dY = oppositeDirection.dY;
                    dX = oppositeDirection.dX;
                    dZ = oppositeDirection.dZ;
                }

                float offset = context.Options.SpacesBetweenPacking;
                // Each new point sits one packet size plus spacing away from the used point along
                // one fill direction. Point X = -50, dX = 1, length 20 and spacing 1 give X = -29.
                SpacePoint fromLF = new SpacePoint(point.X + dX * (placedPacket.Length + offset), point.Y, point.Z);
                PlacingPoint newPointDir1 = new PlacingPoint();
                newPointDir1.Point = fromLF;
                newPointDir1.Name = packet.Name + "X";
                newPointDir1.Corner =  pointCorner;
                // The used point is removed and the X point takes its index, so it is tried first
                // in the next pass. The Y and Z points go through the list's own Add, sorted by Z
                // when that is enabled.
                placingPoints.RemoveAt(selectedPointIndex);

                SpacePoint fromLFR = new SpacePoint(point.X, point.Y + dY * (placedPacket.Width + offset), point.Z);
                SpacePoint fromLRB = new SpacePoint(point.X, point.Y, point.Z + dZ * (placedPacket.Height + offset));
                
                // The X point is kept if it moves forward and stays below the inner container's
                // MaxX, or if it lies above this container's MinX. The Y and Z checks follow the
                // same pattern.
                if ((dX > 0 && fromLF.X < InnerContainer.MaxX) || fromLF.X > MinX)
                {
                    placingPoints.Insert(selectedPointIndex, newPointDir1);
                    if (Logger != null) Log(string.Format("..Added new point \"{0}\" at [{1}]", newPointDir1.Name, newPointDir1.Point.ToString()));
                }

                if ((dY > 0 && fromLFR.Y < InnerContainer.MaxY) || fromLFR.Y > MinY)
                {
                    placingPoints.Add(fromLFR, pointCorner, packet.Name + "Y");
                    if (Logger != null) Log(string.Format("..Added new point \"{0}\" at [{1}]", packet.Name + "Y", fromLFR.ToString()));
                }

                if ((dZ > 0 && fromLRB.Z < InnerContainer.MaxZ) || fromLRB.Z > MinZ)
                {
                    placingPoints.Add(fromLRB, pointCorner, packet.Name + "Z");
                    if (Logger != null) Log(string.Format("..Added new point \"{0}\" at [{1}]", packet.Name + "Z", fromLRB.ToString()));
                }
                placed = true;
            }
            return placed;
        }

        /// <summary>
        /// Remove inaccessible points =for faster search
        /// </summary>
        private void RemoveInaccessiblePoints(FoldingContext context, List<PlacedPacket>[] boxesInQuadrants, PlacingPointList placingPoints, Corner oppositeCorner, Direction3D straitDirection, Direction3D oppositeDirection, PlacedBoxList allPlacedBoxes, PlacedPacket minPlacedPacket)
        {
            // Walks backwards so RemoveAt does not shift points still to visit. A point is dropped
            // when it lies within 1 unit of the wall it would grow toward, or when the minimal
            // packet fits there in no orientation. The quadrant variant runs with decisions
            // disabled, so it draws no decision values.
            for (int k = placingPoints.Count - 1; k >= 0; k--)
            {
                PlacingPoint placePoint = placingPoints[k];

                SpacePoint point = placePoint.Point;
                Corner pointCorner = placePoint.Corner;
                int dY = straitDirection.dY;
                int dX = straitDirection.dX;
                int dZ = straitDirection.dZ;
                if (pointCorner == oppositeCorner)
                {
                    dY = oppositeDirection.dY;
                    dX = oppositeDirection.dX;
                    dZ = oppositeDirection.dZ;
                }
                Boolean removed = false;
                // For example, with dX = 1 and MaxX = 50, a point at X = 49.5 is dropped.
                if ((dX == 1 && point.X >= MaxX - 1) ||
                          (dX == -1 && point.X <= MinX + 1) ||
                          (dY == 1 && point.Y >= MaxY - 1) ||
                          (dY == -1 && point.Y <= MinY + 1) ||
                          (dZ == 1 && point.Z >= MaxZ - 1) ||
                          (dZ == -1 && point.Z <= MinZ + 1)
                          )
                    removed = true;
                if (!removed)
                {
                    bool fits = false;
                    if (!context.Options.UseQuadrants)
                        fits = CanPlacePacketAt(minPlacedPacket, placePoint, pointCorner, allPlacedBoxes, context);
                    else
                        fits = CanPlacePacketAt(minPlacedPacket, placePoint, pointCorner, boxesInQuadrants, context, true);
                    if (!fits)
                    {
                        removed = true;
                        string name = string.Empty;
                        string center = string.Empty;
                        string lfb = string.Empty;
                        // The collision checks store the blocking box, or the container when the
                        // packet lies outside it; here it is read only for the log message.
                        if (context.affectedPacket != null && context.affectedPacket is PlacedPacket)
                        {
                            name = ((PlacedPacket)context.affectedPacket).Name;
                            center = context.affectedPacket.Center.ToString();
                            lfb = context.affectedPacket.LeftRearBottom.ToString();

                        }
                        if (Logger != null) Log(string.Format("..removing point \"{0}\" [{1}] as inaccessible, minimal packet intersects with packet \"{2}\" (center: [{3}], LeftRearBottom: [{4}]))", placePoint.Name, placePoint.Point.ToString(), name, center, lfb));
                    }


                }
                if (removed)
                    placingPoints.RemoveAt(k);

            }
        }

        /// <summary>
        /// Swaps left with right and front with rear but keeps top or bottom, giving the diagonally
        /// opposite corner on the same level.
        /// </summary>
        private Corner getOppositeCornerHorizontally(Corner corner)
        {
            switch (corner)
            {
                case Corner.LeftFrontBottom: return Corner.RightRearBottom;
                case Corner.LeftFrontTop: return Corner.RightRearTop;
                case Corner.LeftRearBottom: return Corner.RightFrontBottom;
                case Corner.LeftRearTop: return Corner.RightFrontTop;
                case Corner.RightFrontBottom: return Corner.LeftRearBottom;
                case Corner.RightFrontTop: return Corner.LeftRearTop;
                case Corner.RightRearBottom: return Corner.LeftFrontBottom;
                case Corner.RightRearTop: return Corner.LeftFrontTop;
                default : return corner;
            }
        }


        /// <summary>
        /// For each packet, the largest side, the smallest side and the side between them are
        /// taken, and each is kept as a minimum across all packets.
        /// </summary>
        private IBox GetMinSize(IEnumerable<IBox> list)
        {
            float MinLength = float.MaxValue;
            float MinWidth = float.MaxValue;
            float MinHeight = float.MaxValue;
            float MaxLength = float.MaxValue;
            foreach (IPacket packet in list)
            {
                float Length = Math.Max(packet.Length, Math.Max(packet.Width, packet.Height));
                if (Length < MaxLength)
                    MaxLength = Length;
                float Height = Math.Min(packet.Length, Math.Min(packet.Width, packet.Height));
                if (Height < MinHeight)
                    MinHeight = Height;
                float Width = Length;
                // When the two shorter sides are equal, neither branch matches and the middle side
                // is taken as the largest, so 20x10x10 yields 20.
                if (packet.Width < Length && packet.Width > Height)
                    Width = packet.Width;
                else if (packet.Height > Height && packet.Height < Length)
                    Width = packet.Height;

                if (Width < MinWidth)
                    MinWidth = Width;


            }
            // The smallest largest side, smallest middle side and smallest shortest side form the
            // box; 30x20x10 and 40x15x12 give 30x15x10. With an empty list, every side stays
            // float.MaxValue.
            Box minDims = new Box(MaxLength,MinWidth,MinHeight,false);
            return minDims;
        }

        /// <summary>
        /// Eight empty lists, indexed like getQuadrant's result.
        /// </summary>
        private static List<PlacedPacket>[] InitBoxesInQuadrants()
        {
            List<PlacedPacket>[] result = new List<PlacedPacket>[8];
            for (int i = 0; i < 8; i++)
            {
                result[i] = new List<PlacedPacket>();
            }
            return result;
        }


        /// <summary>
        /// Unit steps pointing from the corner into the box: Left gives +X, Right -X, Front -Y,
        /// Rear +Y, Bottom +Z and Top -Z.
        /// </summary>
        private static Direction3D GetDirectionsFromCorner(Corner corner)
        {
            int dX = 0;
            int dY = 0;
            int dZ = 0;
            switch (corner)
            {
                case Corner.LeftFrontBottom:
                    dX = 1;
                    dY = -1;
                    dZ = 1;
                    break;
                case Corner.LeftFrontTop:
                    dX = 1;
                    dY = -1;
                    dZ = -1;
                    break;
                case Corner.LeftRearBottom:
                    dX = 1;
                    dY = 1;
                    dZ = 1;
                    break;
                case Corner.LeftRearTop:
                    dX = 1;
                    dY = 1;
                    dZ = -1;
                    break;
                case Corner.RightFrontBottom:
                    dX = -1;
                    dY = -1;
                    dZ = 1;
                    break;
                case Corner.RightFrontTop:
                    dX = -1;
                    dY = -1;
                    dZ = -1;
                    break;
                case Corner.RightRearBottom:
                    dX = -1;
                    dY = 1;
                    dZ = 1;
                    break;
                case Corner.RightRearTop:
                    dX = -1;
                    dY = 1;
                    dZ = -1;
                    break;

            }
            return new Direction3D(dX, dY, dZ);
        }

        /// <summary>
        /// Overload for callers that do not need the chosen orientation.
        /// </summary>
        public bool CanPlacePacketAt(PlacedPacket packet, PlacingPoint placePoint, Corner corner, List<PlacedPacket>[] packetsInQuadrants,
            FoldingContext context, 
            bool randomDisabled)
        {
            return CanPlacePacketAt(packet, placePoint, corner, packetsInQuadrants, context, randomDisabled, out Axis axis, out bool onCant);
        }

        /// <summary>
        /// Finds an orientation of packet at the point with the octant-based collision check. It
        /// tries a decision-driven choice first, then the six fixed combinations, and reports the
        /// axis and on-cant flag it chose.
        /// </summary>
        public bool CanPlacePacketAt(PlacedPacket packet, PlacingPoint placePoint, Corner corner, List<PlacedPacket>[] packetsInQuadrants,
            FoldingContext context,
            bool randomDisabled, out Axis axis, out bool onCant)
        {
            Axis outAxis = Axis.X;
            bool outOnCant = false;
            axis = outAxis;
            onCant = outOnCant;
            bool wasDecisionUsed = false;

            AxisDecision axisDecision = null;
            BoolDecision boolDecision = null;

            // Decisions are drawn unless randomDisabled is set; PreferXYAxis lowers the on-cant
            // value from 50 to 20 for the X and Y axes.
            if (context != null && context.Options != null && !randomDisabled)
            {
                axisDecision = context.GetNextAxisDecision(Axis.X, DecisionType.Orientation);
                outAxis = axisDecision.UsedAxis;
                int oncantProb = 50;
                if (context.Options.PreferXYAxis && outAxis != Axis.Z) oncantProb = 20;
                boolDecision = context.GetNextBoolDecision(oncantProb, DecisionType.OnCant);
                outOnCant = boolDecision.UsedBoolValue;
                bool needValidation = axisDecision.NeedValidation && boolDecision.NeedValidation;
                // When both decisions need validation, that pair is tested with the collision
                // check. On success both are marked validated and tagged with the point and packet
                // names.
                if (needValidation)
                {
                    if (CanPlacePacketAt(packet, placePoint.Point, outAxis, corner, packetsInQuadrants, outOnCant, context))
                    {
                        axisDecision.IsValidated = true;
                        boolDecision.IsValidated = true;
                        axisDecision.PointName = placePoint.Name;
                        boolDecision.PointName = placePoint.Name;
                        axisDecision.PacketName = packet.Name;
                        boolDecision.PacketName = packet.Name;
                        axis = outAxis;
                        onCant = outOnCant;
                        return true;
                    }
                    else
                    {
                        wasDecisionUsed = true;
                    }

                }
                else
                {
                    // Without validation, the decided orientation is applied directly with no
                    // collision check when both decisions are usable and the orientation is not
                    // disabled; otherwise the point is refused. In both cases the six-way search
                    // below is not reached.
                    if (axisDecision.IsUsable && boolDecision.IsUsable)
                    {
                        if (!packet.isDisabledOrientation(outAxis, outOnCant))
                        {
                            packet.Place(outAxis, corner, placePoint.Point, outOnCant, this);
                            axis = outAxis;
                            onCant = outOnCant;
                            return true;
                        }
                    }
                    return false;
                }

            }
            if (axisDecision != null)
            {
                axisDecision.PointName = placePoint.Name;
                axisDecision.PacketName = packet.Name;
            }
            if (boolDecision != null)
            {
                boolDecision.PointName = placePoint.Name;
                boolDecision.PacketName = packet.Name;

            }

            // The six-way search skips the pair that a failed decision already tested and writes
            // the first fit back into the decisions.
            foreach (Tuple<Axis, bool> acomb in AXIS_CANT_COMBINATIONS)
            {
                axis = acomb.Item1;
                onCant = acomb.Item2;
                if (wasDecisionUsed && outAxis == axis && outOnCant == onCant)
                {
                    //was alredy tested
                }
                else if (CanPlacePacketAt(packet, placePoint.Point, axis, corner, packetsInQuadrants, onCant, context))
                {
                    if (axisDecision != null)
                        axisDecision.SetAxis(axis, true);
                    if (boolDecision != null)
                        boolDecision.SetBoolValue(onCant, true);
                    return true;
                }
            }
            // When nothing fits, the decisions are set back to X and not on cant, with false as
            // second argument.
            if (axisDecision != null)
                axisDecision.SetAxis(Axis.X, false);
            if (boolDecision != null)
                boolDecision.SetBoolValue(false, false);
            return false;
        }


        /// <summary>
        /// Same search for the flat obstacle list. The decided orientation is always tried first,
        /// with the collision check, then the six combinations.
        /// </summary>
        public bool CanPlacePacketAt(PlacedPacket packet, PlacingPoint placePoint, Corner corner, List<IPlacedBox> allPacketsInAbsCoordinates,
            FoldingContext context)
        {

            Axis outAxis = Axis.X;
            bool outOnCant = false;
            bool wasUsed = false;
            List<IPlacedBox> allPacketsInAbs = allPacketsInAbsCoordinates ;


            if (context != null && context.Options != null) // use decision value from history
            {
                AxisDecision axisDecision = context.GetNextAxisDecision(Axis.X, DecisionType.Orientation);
                outAxis = axisDecision.UsedAxis;
                BoolDecision boolDecision = context.GetNextBoolDecision(50, DecisionType.OnCant);
                outOnCant = boolDecision.UsedBoolValue;
                if (CanPlacePacketAt(packet, placePoint.Point, outAxis, corner, allPacketsInAbs, outOnCant, context))
                    return true;
                wasUsed = true;
            }
            foreach (Tuple<Axis, bool> acomb in AXIS_CANT_COMBINATIONS)
            {
                Axis axis = acomb.Item1;
                bool onCant = acomb.Item2;
                if (wasUsed && outAxis == axis && outOnCant == onCant)
                {
                    //was alredy tested
                }
                else if (CanPlacePacketAt(packet, placePoint.Point, axis, corner, allPacketsInAbs, onCant,  context))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Places the packet in the given orientation and reports whether it lies inside the inner
        /// container and hits no box in the octants it touches. context.affectedPacket is left
        /// pointing at the cause of a refusal.
        /// </summary>
        protected bool CanPlacePacketAt(PlacedPacket packet, SpacePoint placePoint, Axis axis, Corner corner,
            List<PlacedPacket>[] packetsInQuadrants, bool onCant, FoldingContext context)
        {
            if (packet.isDisabledOrientation(axis, onCant)) return false;
            packet.Place(axis, corner, placePoint, onCant, true, this);
            if (context != null) context.InBoxCheckCount ++;
            context.affectedPacket = null;
            // Only a packet fully inside the inner container is compared with other boxes; outside
            // it, the container itself is recorded as the blocker.
            if (packet.IsInPlacedBox(InnerContainer))
            {
                bool[] affectedQuadrants = getAffectedQuadrants(packet);

                // Only the octant lists marked by the packet's corners are searched, and their
                // sizes are added to CollisionCheckCount.
                for (int i = 0; i < packetsInQuadrants.Length; i++)
                {
                    if (affectedQuadrants[i])
                    {
                        List<PlacedPacket> items = packetsInQuadrants[i];
                        if (context != null) context.CollisionCheckCount += items.Count;
                        IPlacedBox affected;
                        if (packet.IntersectsWithAny(items, out affected))
                        {
                            context.affectedPacket = affected;
                            return false;
                        }
                    }
                }
                return true;
            }
            else
                context.affectedPacket = this;
            return false;

        }

        private List<List<PlacedPacket>> getPacketsInQuadrants(List<PlacedPacket>[] packetsInQuadrants, bool[] quadrants)
        {
            List<List<PlacedPacket>> result = new List<List<PlacedPacket>>();
            for (int i = 0; i < quadrants.Length; i++)
            {
                if (quadrants[i])
                    result.Add(packetsInQuadrants[i]);
            }
            return result;
        }



        /// <summary>
        /// Marks the octant of each corner returned by GetCorners.
        /// </summary>
        private bool[] getAffectedQuadrants(PlacedPacket packet)
        {
            bool[] result = new bool[8] { false, false, false, false, false, false, false, false };
            SpacePoint[] corners = packet.GetCorners();
            foreach (SpacePoint pt in corners)
            {
                int quadrant = getQuadrant(pt);
                result[quadrant] = true;
            }
            return result;
        }

        /// <summary>
        /// The signs of X and Y give 0 (X and Y both non-negative), 1 (Y negative), 2 (both
        /// negative) or 3 (X negative). A negative Z adds 4, so (5, -3, -2) gives 5.
        /// </summary>
        private int getQuadrant(SpacePoint point)
        {
            int result = 0;
            if (point.X >= 0 && point.Y < 0) result = 1;
            else if (point.X < 0 && point.Y < 0) result = 2;
            else if (point.X < 0 && point.Y >= 0) result = 3;
            if (point.Z < 0)
            {
                result += 4;
            }
            return result;
        } 

        /// <summary>
        /// Flat-list check. Without distance sorting, every obstacle is tested; with it, the
        /// distances from the initial point narrow the search.
        /// </summary>
        protected bool CanPlacePacketAt(PlacedPacket packet, SpacePoint placePoint, Axis axis, Corner corner, List<IPlacedBox> allPackets, bool onCant, FoldingContext context)
        {
            if (packet.isDisabledOrientation(axis, onCant)) return false;
            packet.Place(axis, corner, placePoint, onCant, true, this);
            if (context != null) context.InBoxCheckCount++;
            if (packet.IsInPlacedBox(InnerContainer))
            {
                if (context == null || !context.Options.UseDistanceFromInitPoint)
                {
                    if (context != null) context.CollisionCheckCount += allPackets.Count;
                    if (!packet.IntersectsWithAny(allPackets))
                        return true;
                }
                else
                {
                    // get max distance from orgin 
                    float maxDistance = packet.MaxDistanceFromInitialPoint;
                    float minDistance = packet.MinDistanceFromInitialPoint;

                    // Walks the obstacles from the end, in the order SortByMaxDistance gave the
                    // list. At the first obstacle whose farthest point is nearer than the packet's
                    // nearest point, it reports no collision. Obstacles that start beyond the
                    // packet's farthest point are skipped without an intersection test.
                    for (int i = allPackets.Count - 1; i >= 0; i--)
                    {
                        IPlacedBox pck = allPackets[i];
                        if (context != null) context.DistanceComparisionCount += allPackets.Count;
                        if (pck.MaxDistanceFromInitialPoint < minDistance)
                        {
                            return true;
                        }
                        if (context != null) context.DistanceComparisionCount += allPackets.Count;
                        if (maxDistance < pck.MinDistanceFromInitialPoint) continue;
                        if (context != null) context.CollisionCheckCount++;
                        if (packet.IntersectsWith(pck)) return false;

                    }
                    return true;
                }
            }
            return false;
        }

        


        /// <summary>
        /// A [ThreadStatic] field initializer runs only on the thread that first initializes the
        /// class, so other threads see null until getRnd creates their own generator.
        /// </summary>
        [ThreadStatic] private static Random _rnd = new Random();

        static Random getRnd()
        {
            if (_rnd == null) _rnd = new Random();
            return _rnd;
        }

        /// <summary>
        /// Replaces only the calling thread's generator.
        /// </summary>
        public static void RefreshRandom()
        {
            _rnd = new Random();
        }


        /// <summary>
        /// Next(100) yields 0 to 99 and values up to p count as true, so p = 20 gives true for 21
        /// of the 100 values.
        /// </summary>
        public static bool getBoolWithProbability(int p)
        {
            int result = getRnd().Next(100);
            if (result <= p) return true;
            return false;
        }

        /// <summary>
        /// Next(0, 2) yields 0 or 1, which is cast to Axis.
        /// </summary>
        public static Axis getRandomAxis()
        {
            int result = getRnd().Next(0, 2);
            return (Axis)result;
        }

        /// <summary>
        /// A root container has depth 0, and each parent level adds one.
        /// </summary>
        public int NestingDepth
        {
            get
            {
                if (ParentContainer == null) return 0;
                return ParentContainer.NestingDepth + 1;
            }
        }
        /// <summary>
        /// Used to split remaining space in container to boxes (no need to process all packets - no packet can fit to these containers).
        /// </summary>
        private void Close(FoldingContext context)
        {
            // Repeat calls do nothing. Packets are first re-sorted and re-laid so that similar
            // widths are grouped by height. Past nesting depth 15 the method returns before
            // creating sub-containers or setting the closed flag.
            if (_isClosed) return;
            SortSimilarByHeight();
            if (NestingDepth > 15) return;
            int depth = NestingDepth;

            Boolean needSplit = true;
            // In nested containers with variations on, a NotSplitContainer value is replayed from
            // MakeDecisions when one is queued; otherwise it is drawn with value 80 and recorded.
            // False skips the side and back containers and leaves only the top one.
            if (context != null && context.Options != null && context.Options.UseVariations &&  depth > 0)
            {
                DecisionType dectype = DecisionType.NotSplitContainer;
                if (context.Options.MakeDecisions != null && context.Options.MakeDecisions.IsNext(dectype))
                {
                    needSplit = context.Options.MakeDecisions.getNextBool();
                    context.Decisions.AddBool(needSplit, dectype);
                }
                else needSplit = context.Decisions.AddRandomBool(80, dectype);
            }
            float offset = context.Options.SpacesBetweenPacking;
            if (needSplit)
            {
                // Each sub-container is created only if its smallest side is at least 2. Original
                // 100x50x40, widest packet 20, tallest 15, 30 length left and spacing 0 give side
                // 20x30x15, back 100x30x40 and top 100x20x25.
                if (Min(_maxWidth, _maxHeight, _remainingLength) >= 2)
                {
                    _sideContainer = new Container(_maxWidth, _remainingLength, _maxHeight, this);
                    _sideContainer.Name = Name + ".Side";
                    _sideContainer.Place(Axis.Y, Corner.RightFrontBottom, RelRightFrontBottom, false, false, this);
                    _Containers.Add(_sideContainer);
                }

                if (Min(OriginalLength, OriginalWidth - _maxWidth - offset, OriginalHeight) >= 2)
                {
                    _backContainer = new Container(OriginalLength, OriginalWidth - _maxWidth, OriginalHeight, this);
                    _backContainer.Name = Name + ".Back";
                    _backContainer.Place(Axis.X, Corner.LeftRearBottom, RelLeftRearBottom, false, false, this);
                    Containers.Add(_backContainer);
                }
            }

            if (Min(OriginalLength, _maxWidth, OriginalHeight - _maxHeight - offset) >= 2)
            {
                _topContainer = new Container(OriginalLength, _maxWidth, OriginalHeight - _maxHeight, this);
                _topContainer.Name = Name + ".Top";
                _topContainer.Place(Axis.X, Corner.LeftFrontTop, RelLeftFrontTop, false, false, this);
                Containers.Add(_topContainer);
            }

            // Sorted by ascending volume, so AddToSubContainer tries the smallest first. In the
            // example above, side (9000) comes before top (50000) and back (120000).
            Containers.Sort(new ContainerComparer());
            _isClosed = true;
        }


        /// <summary>
        /// Returns the smallest of v1 and the extra values, so Min(20, 30, 15) = 15. The float
        /// arguments in Close are widened to double.
        /// </summary>
        private static double Min(double v1, params double[] values)
        {
            if (values == null || values.Length == 0) return v1;
            double result = v1;
            for (int i = 0; i < values.Length; i++)
            {
                result = Math.Min(result, values[i]);
            }
            return result;
        }


        /// <summary>
        /// Re-lays the packets after sorting so their positions follow the new order.
        /// </summary>
        private void SortSimilarByHeight()
        {
            Packets.Sort(comparePacketsSameWidthByHeight);
            ReorderPackets();
        }

        public void SortPacketsByHeight()
        {
            Packets.Sort(comparePacketsByHeight);
            ReorderPackets();
        }

        public void SortPacketsByWidth()
        {
            Packets.Sort(comparePacketsByWidth);
            ReorderPackets();
        }

        public void SortPacketsByLength()
        {
            Packets.Sort(comparePacketsByLength);
            ReorderPackets();
        }

        /// <summary>
        /// Lays every packet end to end along X from the container's left-front-bottom corner, on
        /// the X axis and not on cant, with no spacing between them.
        /// </summary>
        private void ReorderPackets()
        {
            SpacePoint start = RelLeftFrontBottom;
            foreach (PlacedPacket packet in Packets)
            {
                packet.Place(Axis.X, Corner.LeftFrontBottom, start, false, false, this);
                start.X += packet.Length;
            }
        }

        /// <summary>
        /// Widths within 3 of each other count as equal and are ordered tallest first; otherwise
        /// the wider packet comes first. Widths 20 and 22 compare heights; 20 and 25 compare
        /// widths.
        /// </summary>
        protected int comparePacketsSameWidthByHeight(IPlacedPacket p1, IPlacedPacket p2)
        {
           double W1 = p1.Width;
           double W2 = p2.Width;
            if (Math.Abs(W1 - W2) <= 3)
            {
                return -p1.Height.CompareTo(p2.Height);
            }
            return -W1.CompareTo(W2);
        }

        /// <summary>
        /// These comparers negate CompareTo, so List.Sort orders largest first;
        /// comparePacketsByLowerHeight alone keeps ascending order.
        /// </summary>
        protected int comparePacketsByLength(IPlacedPacket p1, IPlacedPacket p2)
        {
            return -p1.Length.CompareTo(p2.Length);
        }

        protected int comparePacketsByWidth(IPlacedPacket p1, IPlacedPacket p2)
        {
            return -p1.Width.CompareTo(p2.Width);
        }
        protected int comparePacketsByHeight(IPlacedPacket p1, IPlacedPacket p2)
        {
            return -p1.Height.CompareTo(p2.Height);
        }
        protected int comparePacketsByLowerHeight(IPlacedPacket p1, IPlacedPacket p2)
        {
            return (p1.Height.CompareTo(p2.Height));
        }

        /// <summary>
        /// Applies the recorded rotations in the order they were made; with none, the input comes
        /// back unchanged.
        /// </summary>
        private Dimensions ApplyRotations(Dimensions origDimensions)
        {
            Dimensions resPoint = origDimensions;
            foreach (Axis rotation in _rotations)
            {
                resPoint = ApplyRotation(resPoint, rotation);
            }
            return resPoint;
        }

        private SpacePoint ApplyMove(SpacePoint point, SpacePoint move)
        {
            SpacePoint resPoint = new SpacePoint(point.X + move.X, point.Y + move.Y, point.Z + move.Z);
            return resPoint;
        }

        private Dimensions ApplyRotation(Dimensions dimensions, Axis rotation)
        {
            switch (rotation)
            {
                case Axis.X:
                    return dimensions.GetRotatedAlongX();
                            
                case Axis.Y:
                    return dimensions.GetRotatedAlongY();
                            
                case Axis.Z:
                    return dimensions.GetRotatedAlongZ();
                default:
                    throw new Exception("Unknown rotation");
            }
        }

        /// <summary>
        /// Offers the packet to the first unfinished sub-container it fits in, then to each later
        /// one in Containers order until one accepts it. A child's AddPacket may itself close and
        /// recurse into its own sub-containers.
        /// </summary>
        private Boolean AddToSubContainer(IPacket packet, FoldingContext context)
        {
            if (_Containers.Count > 0) {
                Container fc = FindFirstContainerToFitIn(packet);
                if (fc != null) {
                    bool wasAdded = fc.AddPacket(packet, context);
                    if (!wasAdded)
                    {
                        while (true)
                        {
                            fc = FindNextContainerToFitIn(packet, fc);
                            if (fc == null) return false;
                            wasAdded = fc.AddPacket(packet, context);
                            if (wasAdded) return true;
                        }
                    }
                    return wasAdded;
                }
            }
            return false;
        }

        /// <summary>
        /// Containers is kept in ascending volume order, so this returns the smallest unfinished
        /// sub-container the box fits in.
        /// </summary>
        private Container FindFirstContainerToFitIn(IBox box)
        {
            foreach (IContainer container in Containers) {
                if (!container.IsFinished)
                if (box.FitsIn(container)) {
                    return (Container)container;
                }
            }
            return null;
        }
        /// <summary>
        /// Searches only the entries after the given one, matched by reference; when after is not
        /// in the list, it returns null.
        /// </summary>
        private Container FindNextContainerToFitIn(IBox box, IContainer after)
        {
            bool search = false;
            foreach (IContainer container in Containers)
            {
                if (!search)
                {
                    if (container == after) { 
                        search = true; 
                    }
                }
                else
                {
                    if (!container.IsFinished)
                        if (box.FitsIn(container))
                        {
                            return (Container)container;
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Null when the list is empty or when its last entry is not a PlacedPacket.
        /// </summary>
        private PlacedPacket LastPacket
        {
            get
            {
                if ((_Packets != null) && (_Packets.Count > 0)) {
                    IPacket packet = _Packets[_Packets.Count - 1];
                    if (packet is PlacedPacket) return (PlacedPacket)packet;
                }
                return null;
            }
        }

        /// <summary>
        /// Position where the next row packet starts, before spacing is added.
        /// </summary>
        private SpacePoint getFirstFreeFrontBottomPosition()
        {
            SpacePoint pnt = RelLeftFrontBottom;
            if ((LastPacket) != null) { 
                pnt = LastPacket.RightFrontBottom;
            }
            return pnt;
        }

        private float getFilledVolume()
        {
            float result = 0.0f;
            foreach (IPacket packet in AllPackets)
            {
                result += packet.Volume;
            }
            return result;
        }


        /// <summary>
        /// Marks this container and every nested one closed without creating sub-containers, unlike
        /// Close.
        /// </summary>
        internal void SetIsClosed()
        {
            IsClosed = true;
            foreach (Container cont in Containers)
            {
                cont.SetIsClosed();
            }
        }

        /// <summary>
        /// These setters share _maxHeight and _maxWidth with row filling, so corner filling and
        /// Close read and change the same values.
        /// </summary>
        public float MaxUsedHeight { get { return _maxHeight;  } set { _maxHeight = value;  } }
        public float MaxUsedWidth { get { return _maxWidth;  } set { _maxWidth = value; } }

        /// <summary>
        /// Row filling derives the used length from what remains, so Length 100 with 30 left gives
        /// 70; other filling methods return the value TryPlaceInPoint stored.
        /// </summary>
        public float MaxUsedLength
        {
            get
            {
                if (FillingMethod == EnumFillingMethod.FillMainRow) 
                            return Length - _remainingLength; 
                return _MaxUsedLength;
            }
            set { _MaxUsedLength = value; }
        }

        /// <summary>
        /// Remaining sizes are reported only while no sub-container holds a packet; otherwise each
        /// returns null.
        /// </summary>
        public float? RemainingHeight { get { if (Containers.Count == 0 || Containers.TrueForAll(c => c.IsEmpty)) return Height - _maxHeight; return null; } }
        public float? RemainingLength { get { if (Containers.Count == 0 || Containers.TrueForAll(c => c.IsEmpty)) return _remainingLength; return null; } } 
        public float? RemainingWidth { get { if (Containers.Count == 0 || Containers.TrueForAll(c => c.IsEmpty)) return Width - MaxUsedWidth; return null; } }

        /// <summary>
        /// Largest width among the packets from packetIndex to the end; 0 when the index is at or
        /// past the end.
        /// </summary>
        public float GetMaxUsedWidthFrom(int packetIndex)
        {
            float maxWidth = 0.0f;
            for (int i = packetIndex; i < _Packets.Count; i++)
            {
                IPlacedPacket packet = _Packets[i];
                if (packet.Width > maxWidth) maxWidth = packet.Width;
            }
            return maxWidth;
        }

        /// <summary>
        /// Same scan for height.
        /// </summary>
        public float GetMaxUsedHeightFrom(int packetIndex)
        {
            float maxHeight = 0.0f;
            for (int i = packetIndex; i < _Packets.Count; i++)
            {
                IPlacedPacket packet = _Packets[i];
                if (packet.Height > maxHeight) maxHeight = packet.Height;
            }
            return maxHeight;
        }

        /// <summary>
        /// Index of the first packet whose right edge lies beyond X, or -1 if there is none; for
        /// packets laid along X this finds the one covering X.
        /// </summary>
        public int GetPacketIndexForX(float X)
        {
            for (int i = 0; i < _Packets.Count; i++)
            {
                IPlacedPacket packet = _Packets[i];
                if (packet.RightFrontBottom.X > X) return i;
            }
            return - 1;
        }

        /// <summary>
        /// Change plane of packets in row (Z-axis)
        /// </summary>
        internal void MovePacketsToFrontSide()
        {
            // Shifts each packet along Y so that its left-front-bottom Y matches the container's,
            // keeping X and Z. Every entry must be a PlacedPacket for MoveY to be reached.
            foreach (IPlacedPacket pp in Packets)
            { 
                PlacedPacket p = pp as PlacedPacket; 
                float opos = RelLeftFrontBottom.Y - p.LeftFrontBottom.Y;
                p.MoveY(opos);
            }

        }

        /// <summary>
        /// Lines the packets up along Y from the container's right-front-bottom corner, each one
        /// starting one packet width after the previous.
        /// </summary>
        internal void MovePacketsToRightSide()
        {
            SpacePoint pos = RelRightFrontBottom;
            foreach (IPlacedPacket packet in Packets)
            {
                packet.RightFrontBottom = pos;
                pos.Y += packet.Width;
            }

        }

        /// <summary>
        /// Lifts each packet so its top reaches the container's top. A copy is tested first, and
        /// the packet moves only when the lifted copy intersects nothing in checkAgainst.
        /// </summary>
        internal void MovePacketsToUpSideIfPossible(List<IPlacedBox> checkAgainst, Parcel parcel)
        {
            Corner position = Corner.LeftFrontTop;
            foreach (IPlacedPacket packet in _Packets)
            {
                PlacedPacket np = new PlacedPacket(packet);
                SpacePoint newpos = new SpacePoint(packet.LeftFrontTop.X, packet.LeftFrontTop.Y, RelLeftFrontTop.Z);
                if (CanMovePacketUp(np, newpos.Z, checkAgainst))
                {
                    packet.LeftFrontTop = newpos;
                }
            }
        }

        /// <summary>
        /// The test moves a PlacedBox built from the packet, not the packet itself.
        /// </summary>
        private bool CanMovePacketUp(PlacedPacket packet, float newTop, List<IPlacedBox> checkList)
        {
            PlacedBox nb = new PlacedBox(packet);
            float offset = newTop - nb.LeftFrontTop.Z;
            nb.MoveZ(offset);
            if (nb.IntersectsWithAny(checkList))
                return false;
            return true;
        }

        /// <summary>
        /// New list of every packet in this tree, each converted to absolute coordinates.
        /// </summary>
        public List<IPlacedBox> GetAllPacketsInAbsCoordinates()
        {
            List<IPlacedBox> allPackets = new List<IPlacedBox>();
            foreach (IPlacedPacket packet in AllPackets)
            {
                IPlacedBox absPacket = packet.GetBoxInAbsoluteCoordinates();
                allPackets.Add(absPacket);

            }
            return allPackets;
        }
        /// <summary>
        /// returns all packets in container coordinates (for all inner containers)
        /// </summary>
        public List<IPlacedPacket> AllPacketsInContainerCoordinates
        {
            // Returns the packet objects themselves, own packets first, then each sub-container's
            // recursively; no coordinate conversion happens here.
            get {
                List<IPlacedPacket> allPackets = new List<IPlacedPacket>();
                allPackets.AddRange(_Packets);
                foreach (IContainer container in Containers)
                {
                    List<IPlacedPacket> childPackets = container.AllPacketsInContainerCoordinates;
                    allPackets.AddRange(childPackets);

                }
                return allPackets;
            }
        }

        /// <summary>
        /// Set to FillFromCorner by PlacePacketsFromCorner; MaxUsedLength reads it.
        /// </summary>
        public EnumFillingMethod FillingMethod { get; private set; }




        /// <summary>
        /// A candidate position for a packet corner, the Corner it anchors, and a record of which
        /// packets were already tried there.
        /// </summary>
        public class PlacingPoint
        {
            public SpacePoint Point;
            public string Name;
            public Corner Corner;
            public Dictionary<string, bool> Checked = new Dictionary<string, bool>();
            /// <summary>
            /// Packets with Id below 100 are tracked in this array; others are tracked by name in
            /// Checked.
            /// </summary>
            public bool[] _CheckedPackets = new bool[100];

            internal bool WasChecked(IPacket packet)
            {
                if (packet.Id < 100)
                {
                    return _CheckedPackets[packet.Id];
                } else if (Checked.ContainsKey(packet.Name)) return true;
                return false;
            }

            /// <summary>
            /// _checkedCount grows once per new packet. A repeated name makes Dictionary.Add throw
            /// ArgumentException, which is caught, so the count is not raised twice.
            /// </summary>
            internal void SetChecked(IPacket packet)
            {
                if (packet.Id < 100)
                {
                    if (!_CheckedPackets[packet.Id])
                    {
                        _CheckedPackets[packet.Id] = true;
                        _checkedCount++;
                    }
                } else
                {
                    _isUsedDictionary = true;
                    try
                    {
                        Checked.Add(packet.Name, true);
                        _checkedCount++;
                    } catch(Exception) { }
                }
            }

            private bool _isUsedDictionary = false;
            private int _checkedCount = 0;

            /// <summary>
            /// Fewer checks than remaining packets means some packet was never tried here, so the
            /// full scan is skipped. For example, 3 checks and 5 unplaced packets return false at
            /// once.
            /// </summary>
            internal bool AllWasChecked(List<IPacket> unplacedList) // dictionaries are slow esp. with count
            {
                if (_checkedCount < unplacedList.Count) return false;
                return unplacedList.TrueForAll(item => WasChecked(item));
            }
        }

        /// <summary>
        /// List of placing points that, when built with sorted set to true, inserts new points in
        /// ascending Z order.
        /// </summary>
        private class PlacingPointList : List<PlacingPoint>
        {
            public PlacingPointList(bool sorted)
            {
                _isSortedByZ = sorted;
            }
            public string Names { get {
                    string result = string.Join(",", this.Select(pp => pp.Name));
                    return result;
                }
            }

            private  bool _isSortedByZ = false;
            public void Add(SpacePoint point, Corner corner, string name)
            {
                PlacingPoint pp = new PlacingPoint();
                pp.Point = point;
                pp.Corner = corner;
                pp.Name = name;
                // An unsorted list, or one that is still empty, simply appends; a sorted one
                // inserts before the first point with equal or greater Z.
                if (!_isSortedByZ || Count == 0) Add(pp);
                else // Add sorted by Z 
                {
                        
                    int ix = findIndexByZ(point.Z);
                    if (ix < Count)
                    {
                        if (ix == -1) ix = 0;
                        Insert(ix, pp);
                    }
                    else Add(pp);
                    
                }
            }

            /// <summary>
            /// Uses linear search below 20 points and binary search from 20 on.
            /// </summary>
            private int findIndexByZ(float z)
            {
                if (Count < 20)
                    return findIndexByZLinear(z);
                return findIndexByZBinary(z);           
            }


            /// <summary>
            /// Halves the range until it collapses onto min. After 100 rounds it gives up and falls
            /// back to the linear search.
            /// </summary>
            private int findIndexByZBinary(float z)
            {
                int min = 0;
                int max = Count - 1;
                int dej = 100;
                int rec = 0;

                while (true)
                {
                    rec++;
                    if (rec > dej)
                    {
                        return findIndexByZLinear(z);
                    }
                    int ix = (min + max) / 2;
                    if (ix == min)
                    {
                        return ix;
                    }
                    if (this[ix].Point.Z == z) return ix;
                    if (this[ix].Point.Z < z) { min = ix; }
                    else max = ix;
                }
            }

            /// <summary>
            /// Returns the first index whose Z is equal or greater, or Count to append. With Zs 0,
            /// 10, 20, z = 10 gives 1 and z = 25 gives 3.
            /// </summary>
            private int findIndexByZLinear(float z)
            {
                for (int i = 0; i < Count; i++)
                {
                    PlacingPoint pp = this[i];
                    if (pp.Point.Z == z) return i;
                    if (pp.Point.Z > z) return i;
                }
                return Count;
            }
            /// <summary>
            /// Loops backwards so that removal keeps the remaining indices valid. A point tried
            /// with every remaining packet can never yield a placement, because TryPlaceInPoint
            /// skips pairs it has already tried.
            /// </summary>
            internal void RemoveAllTested(List<IPacket> unplacedList )
            {
                for (int i = Count - 1; i >= 0; i--)
                {
                    PlacingPoint pp = this[i];
                    if (pp.AllWasChecked(unplacedList))
                    {
                        RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a placed packet with the placing point it used.
        /// </summary>
        private class PlacedPacketAtPoint
        {
            public PlacingPoint Point;
            public PlacedPacket Packet;

            public PlacedPacketAtPoint(PlacingPoint point, PlacedPacket packet)
            {
                Point = point;
                Packet = packet;
            }

            /// <summary>
            /// Hides object.ToString rather than overriding it, so only calls made through this
            /// type, like the Names lambda, print the [packet:point] form.
            /// </summary>
            public string ToString()
            { 
                return "[" + Packet.Name + ":" + Point.Name + "]"; 
            }
        }

        private class PlacedPacketAtPointList : List<PlacedPacketAtPoint>
        {
            public string Names
            {
                get
                {
                    string result = string.Join(",", this.Select(item => item.ToString()));
                    return result;
                }
            }

            public void Add(PlacingPoint point, PlacedPacket packet)
            {
                PlacedPacketAtPoint pair = new PlacedPacketAtPoint(point, packet);
                Add(pair);
            }
        }


        /// <summary>
        /// Unit steps of +1 or -1 along each axis, used to grow new points away from a corner.
        /// </summary>
        private class Direction3D
        {
            public int dX;
            public int dY;
            public int dZ;
            public Direction3D(int dx, int dy, int dz) { dX = dx; dY = dy; dZ = dz; }
        }


        /// <summary>
        /// Orders containers by ascending volume.
        /// </summary>
        private class ContainerComparer : IComparer<IContainer>
        {
            public int Compare(IContainer x, IContainer y)
            {
                return x.Volume.CompareTo(y.Volume);
            }
        }
    }
}
