using System;
using System.Collections.Generic;
using System.Linq;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// закрепленная в пространстве коробка
    /// </summary>
    public class PlacedBox : Box, IPlacedBox
    {
        private float _MinDistance;
        private float _MaxDistance;
        private bool _isPlaced = false;
        private SpacePoint[] _allCorners = new SpacePoint[8];
        private bool _cornersAreValid = false;
        private SpacePoint _Center = new SpacePoint(0, 0, 0);
        private SpacePoint _LeftFrontBottom = new SpacePoint();
        private bool _LeftFrontBottomIsValid = false;
        private SpacePoint _RightFrontBottom = new SpacePoint();
        private bool _RightFrontBottomIsValid = false;
        private SpacePoint _LeftRearBottom = new SpacePoint();
        private bool _LeftRearBottomIsValid = false;
        private SpacePoint _RightRearBottom = new SpacePoint();
        private bool _RightRearBottomIsValid = false;
        private SpacePoint _LeftFrontTop = new SpacePoint();
        private bool _LeftFrontTopIsValid = false;
        private SpacePoint _RightFrontTop = new SpacePoint();
        private bool _RightFrontTopIsValid = false;
        private SpacePoint _LeftRearTop = new SpacePoint();
        private bool _LeftRearTopIsValid = false;
        private SpacePoint _RightRearTop = new SpacePoint();
        private bool _RightRearTopIsValid = false;
        private bool _distancesEvaluated = false;
        private bool _maxValuesValid = false;
        private bool _minValuesValid = false;
        private float[] _minValues = new float[3];
        private float[] _maxValues = new float[3];

        /// <summary>
        /// создаёт коробку с указанными размерами, лицом вверх, не фиксированной позицией
        /// </summary>
        /// <param name="l">размер по оси X</param>
        /// <param name="w">размер по оси Y</param>
        /// <param name="h">размер по оси Z</param>
        /// <param name="keepUpSide">следить, чтобы коробка не переворачивалась лицом вниз</param>
        public PlacedBox(float l, float w, float h, bool keepUpSide) : base(l, w, h, keepUpSide)
        {
        }

        /// <summary>
        /// создаёт копию коробки
        /// </summary>
        /// <param name="box">копируемая коробка</param>
        public PlacedBox (IBox box) : base (box)
        {
            // When the source is a placed box, its Center and its inner placed box are copied. The
            // container and the start point are not copied.
            if (box is IPlacedBox)
            {
                IPlacedBox bx = box as IPlacedBox;
                _Center = bx.Center;
                // InnerPlacedBox returns the box itself when it has none, so this copies only a
                // real inner box.
                if (bx.InnerPlacedBox != bx)
                    InnerPlacedBox = new PlacedBox(bx.InnerPlacedBox);
            }
            else
            {
                if (box.InnerBox != box)
                {
                    // The inner box of a plain box is turned into a PlacedBox, so the
                    // InnerPlacedBox getter does not throw on this copy.
                    InnerPlacedBox = new PlacedBox(box.InnerBox);
                }
            }
        }

        /// <summary>
        /// ящик
        /// </summary>
        private IContainer _Container;

        /// <summary>
        /// указывает, в каком углу контейнера задаётся начальная позиция коробки
        /// </summary>
        private Corner _InitialCornerOfContainer;

        /// <summary>
        /// расположение начального угла в абсолютных координатах (всё пространство)
        /// </summary>
        private SpacePoint _InitialPoint;

        /// <summary>
        /// ящик
        /// </summary>
        public IContainer Container => _Container;

        /// <summary>
        /// ящик - верхний уровень
        /// </summary>
        public IContainer MainContainer => getMainContainer();

        /// <summary>
        /// Внутренняя коробка
        /// </summary>
        public IPlacedBox InnerPlacedBox { get { if (_innerBox == null) return this; else if (_innerBox is IPlacedBox) return (IPlacedBox)_innerBox; else throw new InvalidCastException("innerBox is not IPlacedBox!"); } set => _innerBox = value; }

        public override void Shrink(float l, float w, float h)
        {
            // Unlike Box.Shrink, this starts from the current inner box sizes, so repeated calls
            // add up. For example, length 10 shrunk by 1 twice gives an inner length of 8. The new
            // inner box starts with no position of its own.
            _innerBox = new PlacedBox(InnerBox.Length - l, InnerBox.Width - w, InnerBox.Height - h, KeepUpSide);
        }

        /// <summary>
        /// внутренняя коробка
        /// </summary>
        protected PlacedBox getInnerPlacedBox()
        {
            if (_innerBox != null && _innerBox is PlacedBox)
                return (PlacedBox)_innerBox;
            return null;
        }

        /// <summary>
        /// получает ящик верхнего уровня
        /// </summary>
        /// <returns></returns>
        private IContainer getMainContainer()
        {
            // The walk climbs through parent containers. It stops at the top, or at the container
            // whose parent is an IParcel, and returns that container. Null comes only when this
            // box has no container.
            if (Container != null)
            {
                IContainer container = Container;
                while (container != null)
                {
                    // Stopping below an IParcel keeps the parcel itself from being returned. The
                    // cast on the next step assumes every other parent is an IContainer.
                    if (container.ParentContainer == null || container.ParentContainer is IParcel)
                    {
                        break;
                    }
                    container = (IContainer)container.ParentContainer;
                }
                return container;
            }

            return null;
        }


        /// <summary>
        /// центр коробки
        /// </summary>
        public SpacePoint Center
        {
            get { return _Center; }
            protected set
            {
                _Center = value;
                // Only the corner and bound caches are cleared here. Cached distances stay marked
                // valid until something calls ResetDistances.
                CornersChanged();
            }
        }

        /// <summary>
        /// размеры упаковки, не развернутой
        /// </summary>
        public Dimensions Dimensions { get { return _dimensions; } protected set { _dimensions = value; CornersChanged(); } }


        #region Возвращаемые параметры
        /// <summary>
        /// Левый передний нижний угол
        /// </summary>
        public SpacePoint LeftFrontBottom { get { if (!_LeftFrontBottomIsValid) setLeftFrontBottom(); return _LeftFrontBottom; } set { SpacePoint vector = getDiff(value, getLeftFrontBottom()); Move(vector); _LeftFrontBottom.AssignFrom(value); } }

        /// <summary>
        /// Правый передний нижний угол
        /// </summary>
        public SpacePoint RightFrontBottom { get { if (!_RightFrontBottomIsValid) setRightFrontBottom(); return _RightFrontBottom; } set { SpacePoint vector = getDiff(value, getRightFrontBottom()); Move(vector); _RightFrontBottom.AssignFrom(value); } }

        /// <summary>
        /// Левый задний нижний угол
        /// </summary>
        public SpacePoint LeftRearBottom { get { if (!_LeftRearBottomIsValid) setLeftRearBottom(); return _LeftRearBottom; } set { SpacePoint vector = getDiff(value, getLeftRearBottom()); Move(vector); _LeftRearBottom.AssignFrom(value); } }

        /// <summary>
        /// Правый задний нижний угол
        /// </summary>
        public SpacePoint RightRearBottom { get { if (!_RightRearBottomIsValid) setRightRearBottom(); return _RightRearBottom; } set { SpacePoint vector = getDiff(value, getRightRearBottom()); Move(vector); _RightRearBottom.AssignFrom(value); } }

        /// <summary>
        /// Левый передний верхний угол
        /// </summary>
        public SpacePoint LeftFrontTop { get { if (!_LeftFrontTopIsValid) setLeftFrontTop(); return _LeftFrontTop; } set { SpacePoint vector = getDiff(value, getLeftFrontTop()); Move(vector); _LeftFrontTop.AssignFrom(value); } }

        /// <summary>
        /// Правый передний верхний угол
        /// </summary>
        public SpacePoint RightFrontTop { get { if (!_RightFrontTopIsValid) setRightFrontTop(); return _RightFrontTop; } set { SpacePoint vector = getDiff(value, getRightFrontTop()); Move(vector); _RightFrontTop.AssignFrom(value); } }

        /// <summary>
        /// Левый задний верхний угол
        /// </summary>
        public SpacePoint LeftRearTop { get { if (!_LeftRearTopIsValid) setLeftRearTop(); return _LeftRearTop; } set { SpacePoint vector = getDiff(value, getLeftRearTop()); Move(vector); _LeftRearTop.AssignFrom(value); } }

        /// <summary>
        /// Правый задний верхний угол
        /// </summary>
        public SpacePoint RightRearTop { get { if (!_RightRearTopIsValid) setRightRearTop(); return _RightRearTop; } set { SpacePoint vector = getDiff(value, getRightRearTop()); Move(vector); _RightRearTop.AssignFrom(value); } }
        #endregion

        /// <summary>
        /// Угол, от которого будет считаться расстояние до минимального и максимального угла
        /// </summary>
        public Corner InitialCornerOfContainer
        {
            get => _InitialCornerOfContainer;
            set
            {
                _InitialCornerOfContainer = value;
                // Distances are computed lazily on the next read of MinDistanceFromInitialPoint or
                // MaxDistanceFromInitialPoint.
                ResetDistances();
            }
        }

        /// <summary>
        /// Начальная точка - от которой будет считаться расстояние до минимального и максимального угла
        /// </summary>
        public SpacePoint InitialPoint
        {
            get => _InitialPoint;
            set
            {
                _InitialPoint = value;
                ResetDistances();
            }
        }

        private void ResetDistances()
        {
            _distancesEvaluated = false;
        }

        /// <summary>
        /// The corners are not searched. The near corner is always the one named by
        /// InitialCornerOfContainer, and the far one is its opposite. InitialPoint must be set
        /// before either distance is read.
        /// </summary>
        private void RecalcDistances()
        {
            Corner nearest = getNearestCorner();
            var np = getCornerPoint(nearest);
            var nd = getDistance(np, InitialPoint);
            _MinDistance = nd;

            Corner farthermost = getFarthermostCorner();

            _MaxDistance = getDistance(getCornerPoint(farthermost), InitialPoint);

            _distancesEvaluated = true;
        }

        private float getDistance(SpacePoint point1, SpacePoint point2)
        {
            SpacePoint diff = getDiff(point1, point2);
            // This is the straight-line distance. For example, a difference of (3,4,0) gives 5.
            float distance = (float)Math.Sqrt(diff.X * diff.X + diff.Y * diff.Y + diff.Z * diff.Z);
            return distance;
        }

        private Corner getNearestCorner()
        {
            return _InitialCornerOfContainer;
        }

        private Corner getFarthermostCorner()
        {
            return getOppositeCorner(_InitialCornerOfContainer);
        }

        private static Corner getOppositeCorner(Corner corner)
        {
            switch(corner)
            {
                case Corner.LeftFrontBottom:
                    return Corner.RightRearTop;
                case Corner.LeftFrontTop:
                    return Corner.RightRearBottom;
                case Corner.LeftRearBottom:
                    return Corner.RightFrontTop;
                case Corner.LeftRearTop:
                    return Corner.RightFrontBottom;
                case Corner.RightFrontBottom:
                    return Corner.LeftRearTop;
                case Corner.RightFrontTop:
                    return Corner.LeftRearBottom;
                case Corner.RightRearBottom:
                    return Corner.LeftFrontTop;
                case Corner.RightRearTop:
                    return Corner.LeftFrontBottom;
                default:
                    // A value outside the eight named corners maps to itself, so both distances
                    // are then measured to the same corner.
                    return corner;
            }
        }


        /// <summary>
        /// Расположить коробку в пространстве
        /// </summary>
        /// <param name="vector"></param>
        public virtual void Move(SpacePoint vector)
        {
            // The vector is a relative shift added to the center, not a target position.
            _Center.X += vector.X;
            _Center.Y += vector.Y;
            _Center.Z += vector.Z;

            // Any Move marks the box as placed. The single-axis moves below do not set this flag.
            _isPlaced = true;

            CornersChanged();
            ResetDistances();

            // The inner placed box is shifted by the same vector, so it stays aligned with the
            // outer box.
            getInnerPlacedBox()?.Move(vector);
        }

        /// <summary>
        /// сдвинуть на заданное расстояние вдоль оси X
        /// </summary>
        /// <param name="dx">расстояние на которое нужно сдвинуть коробку</param>
        public void MoveX(float dx)
        {
            _Center.X += dx;
            CornersChanged();
            ResetDistances();

            // The inner box follows the shift so the two stay concentric.
            getInnerPlacedBox()?.MoveX(dx);
        }

        /// <summary>
        /// сдвинуть на заданное расстояние вдоль оси Y
        /// </summary>
        /// <param name="dy">расстояние на которое нужно сдвинуть коробку</param>
        public void MoveY(float dy)
        {
            _Center.Y += dy;
            CornersChanged();
            ResetDistances();

            getInnerPlacedBox()?.MoveY(dy);
        }

        /// <summary>
        /// сдвинуть на заданное расстояние вдоль оси Z
        /// </summary>
        /// <param name="dz">расстояние на которое нужно сдвинуть коробку</param>
        public void MoveZ(float dz)
        {
            _Center.Z += dz;
            CornersChanged();
            ResetDistances();

            getInnerPlacedBox()?.MoveZ(dz);
        }

        /// <summary>
        /// Расположить колородку в пространстве так, чтобы ровно размер (width) расположен был по оси Z, 
        /// глубина (height) - по оси Y, длина (length) - по оси X
        /// и указанный угол занимал заданную позицию
        /// </summary>
        /// <param name="AlongAxis">Ось вдоль которой должна лежать коробка (сравниваются границы)</param>
        /// <param name="toCorner">Расположить в углу</param>
        /// <param name="onPosition">Позиция, на которой должен находиться указанный угол</param>
        /// <param name="onCant">Если истинно, то нужно повернуть коробку на 90 град вокруг оси, указанной в AlongAxis</param>
        /// <param name="container">Товар, в твором находится коробка</param>
        public void Place(Axis AlongAxis, Corner toCorner, SpacePoint onPosition, bool onCant, IContainer container)
        {
            Place(AlongAxis, toCorner, onPosition, onCant, true, container);
        }

        /// <summary>
        /// Расположить коробку вдоль оси так, чтобы указанный угол занимал заданную позицию, не на грани и вне ящика
        /// </summary>
        public void Place(Axis AlongAxis, Corner toCorner, SpacePoint onPosition)
        {
            Place(AlongAxis, toCorner, onPosition, false, null);
        }

        /// <summary>
        /// The order matters. Sorting first makes the turns start from known sizes. The turns must
        /// come before the corner assignment, because the corner setter computes the shift from the
        /// current sizes.
        /// </summary>
        public void Place(Axis AlongAxis, Corner toCorner, SpacePoint onPosition, bool onCant, bool withSort, IContainer container)
        {
            // The container is stored before anything else, so it is set even if no turn or move
            // happens.
            _Container = container;
            if (withSort)
                SortSizes();

            switch (AlongAxis)
            {
                case Axis.X:
                    if (onCant)
                        RotateX();
                    break;
                case Axis.Y:
                    // Along Y, the box is always turned about Z first. Tipping it on its edge then
                    // turns it about Y.
                    RotateZ();
                    if (onCant)
                        RotateY();
                    break;
                case Axis.Z:
                    // Along Z, the box is always turned about Y first. Tipping it on its edge then
                    // turns it about Z.
                    RotateY();
                    if (onCant)
                        RotateZ();
                    break;
            }

            // A corner value outside the eight cases leaves the position unchanged.
            switch (toCorner)
            {
                case Corner.LeftFrontBottom: LeftFrontBottom = onPosition; break;
                case Corner.LeftRearBottom: LeftRearBottom = onPosition; break;
                case Corner.RightFrontBottom: RightFrontBottom = onPosition; break;
                case Corner.RightRearBottom: RightRearBottom = onPosition; break;
                case Corner.LeftFrontTop: LeftFrontTop = onPosition; break;
                case Corner.LeftRearTop: LeftRearTop = onPosition; break;
                case Corner.RightFrontTop: RightFrontTop = onPosition; break;
                case Corner.RightRearTop: RightRearTop = onPosition; break;
            }

            // The corner setter has already moved the box. These lines mark it placed and clear
            // the caches once more.
            _isPlaced = true;
            CornersChanged();
            ResetDistances();
        }



        /// <summary>
        /// все восемь вершин
        /// </summary>
        /// <returns></returns>
        public virtual SpacePoint[] GetCorners()
        {
            // The array is created in the field initializer, so this branch runs only if the field
            // was set to null. Every call returns the same cached array.
            if (_allCorners == null)
            {
                _allCorners = getCorners(this);
                _cornersAreValid = true;
            }
            else if (!_cornersAreValid)
            {
                // This order must match getCorners: the rear and front bottom corners come first,
                // then the top corners in the same order.
                _allCorners[0] = LeftRearBottom;
                _allCorners[1] = LeftFrontBottom;
                _allCorners[2] = RightFrontBottom;
                _allCorners[3] = RightRearBottom;
                _allCorners[4] = LeftRearTop;
                _allCorners[5] = LeftFrontTop;
                _allCorners[6] = RightFrontTop;
                _allCorners[7] = RightRearTop;
                _cornersAreValid = true;
            }
            return _allCorners;
        }

        /// <summary>
        /// Distances are not cleared here. Callers that move the box also call ResetDistances.
        /// </summary>
        protected void CornersChanged()
        {
            _cornersAreValid = false;
            _LeftFrontBottomIsValid = false;
            _LeftFrontTopIsValid = false;
            _LeftRearBottomIsValid = false;
            _LeftRearTopIsValid = false;
            _RightFrontBottomIsValid = false;
            _RightFrontTopIsValid = false;
            _RightRearBottomIsValid = false;
            _RightRearTopIsValid = false;
            _minValuesValid = false;
            _maxValuesValid = false;
        }

        /// <summary>
        /// Левый передний нижний угол
        /// </summary>
        private SpacePoint getLeftFrontBottom()
        {
            return getLeftFrontBottom(_Center, _dimensions);
        }

        /// <summary>
        /// Левый передний нижний угол
        /// </summary>
        protected static SpacePoint getLeftFrontBottom(SpacePoint center, Dimensions dimensions)
        {
            // Front corners use +Y and rear corners use −Y. Left corners use −X and bottom corners
            // use −Z. Every corner helper below follows this sign rule.
            var x = center.X - dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Левый передний нижний угол
        /// </summary>
        private void setLeftFrontBottom()
        {
            // The cached point is updated in place with Set instead of being replaced.
            setLeftFrontBottom(ref _LeftFrontBottom, _Center, _dimensions);
            _LeftFrontBottomIsValid = true;
        }

        /// <summary>
        /// Левый передний нижний угол
        /// </summary>
        protected static void setLeftFrontBottom(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X - dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        /// <summary>
        /// Правый передний нижний угол
        /// </summary>
        private SpacePoint getRightFrontBottom()
        {
            return getRightFrontBottom(_Center, _dimensions);
        }

        /// <summary>
        /// Правый передний нижний угол
        /// </summary>
        protected static SpacePoint getRightFrontBottom(SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Правый передний нижний угол
        /// </summary>
        private void setRightFrontBottom()
        {
            setRightFrontBottom(ref _RightFrontBottom, _Center, _dimensions);
            _RightFrontBottomIsValid = true;
        }

        /// <summary>
        /// Правый передний нижний угол
        /// </summary>
        protected static void setRightFrontBottom(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        /// <summary>
        /// Левый задний нижний угол
        /// </summary>
        private SpacePoint getLeftRearBottom()
        {
            return getLeftRearBottom(_Center, _dimensions);
        }

        /// <summary>
        /// Левый задний нижний угол
        /// </summary>
        protected static SpacePoint getLeftRearBottom(SpacePoint center, Dimensions dimensions)
        {
            var x = center.X - dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Левый задний нижний угол
        /// </summary>
        private void setLeftRearBottom()
        {
            setLeftRearBottom(ref _LeftRearBottom, _Center, _dimensions);
            _LeftRearBottomIsValid = true;
        }

        /// <summary>
        /// Левый задний нижний угол
        /// </summary>
        protected static void setLeftRearBottom(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X - dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        /// <summary>
        /// Правый задний нижний угол
        /// </summary>
        private SpacePoint getRightRearBottom()
        {
            return getRightRearBottom(_Center, _dimensions);
        }

        /// <summary>
        /// Правый задний нижний угол
        /// </summary>
        protected static SpacePoint getRightRearBottom(SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Правый задний нижний угол
        /// </summary>
        private void setRightRearBottom()
        {
            setRightRearBottom(ref _RightRearBottom, _Center, _dimensions);
            _RightRearBottomIsValid = true;
        }

        /// <summary>
        /// Правый задний нижний угол
        /// </summary>
        protected static void setRightRearBottom(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z - dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        /// <summary>
        /// Левый передний верхний угол
        /// </summary>
        private SpacePoint getLeftFrontTop()
        {
            return getLeftFrontTop(_Center, _dimensions);
        }

        /// <summary>
        /// Левый передний верхний угол
        /// </summary>
        protected static SpacePoint getLeftFrontTop(SpacePoint center, Dimensions dimensions)
        {
            var x = center.X - dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Левый передний верхний угол
        /// </summary>
        private void setLeftFrontTop()
        {
            setLeftFrontTop(ref _LeftFrontTop, _Center, _dimensions);
            _LeftFrontTopIsValid = true;
        }

        /// <summary>
        /// Левый передний верхний угол
        /// </summary>
        protected static void setLeftFrontTop(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X - dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        /// <summary>
        /// Правый передний верхний угол
        /// </summary>
        private SpacePoint getRightFrontTop()
        {
            return getRightFrontTop(_Center, _dimensions);
        }

        /// <summary>
        /// Правый передний верхний угол
        /// </summary>
        protected static SpacePoint getRightFrontTop(SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Правый передний верхний угол
        /// </summary>
        private void setRightFrontTop()
        {
            setRightFrontTop(ref _RightFrontTop, _Center, _dimensions);
            _RightFrontTopIsValid = true;
        }

        /// <summary>
        /// Правый передний верхний угол
        /// </summary>
        protected static void setRightFrontTop(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y + dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        /// <summary>
        /// Левый задний верхний угол
        /// </summary>
        private SpacePoint getLeftRearTop()
        {
            return getLeftRearTop(_Center, _dimensions);
        }

        /// <summary>
        /// Левый задний верхний угол
        /// </summary>
        protected static SpacePoint getLeftRearTop(SpacePoint center, Dimensions dimensions)
        {
            var x = center.X - dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Левый задний верхний угол
        /// </summary>
        private void setLeftRearTop()
        {
            setLeftRearTop(ref _LeftRearTop, _Center, _dimensions);
            _LeftRearTopIsValid = true;
        }

        /// <summary>
        /// Левый задний верхний угол
        /// </summary>
        protected static void setLeftRearTop(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X - dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        /// <summary>
        /// Правый задний верхний угол
        /// </summary>
        private SpacePoint getRightRearTop()
        {
            return getRightRearTop(_Center, _dimensions);
        }

        /// <summary>
        /// Правый задний верхний угол
        /// </summary>
        protected static SpacePoint getRightRearTop(SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            return new SpacePoint(x, y, z);
        }

        /// <summary>
        /// Правый задний верхний угол
        /// </summary>
        private void setRightRearTop()
        {
            setRightRearTop(ref _RightRearTop, _Center, _dimensions);
            _RightRearTopIsValid = true;
        }

        /// <summary>
        /// Правый задний верхний угол
        /// </summary>
        protected static void setRightRearTop(ref SpacePoint toPoint, SpacePoint center, Dimensions dimensions)
        {
            var x = center.X + dimensions.Length_2;
            var y = center.Y - dimensions.Width_2;
            var z = center.Z + dimensions.Height_2;
            toPoint.Set(x, y, z);
        }


        protected SpacePoint getCornerPoint(Corner corner)
        {
            switch (corner)
            {
                case Corner.LeftFrontBottom:
                    return LeftFrontBottom;
                case Corner.LeftFrontTop:
                    return LeftFrontTop;
                case Corner.LeftRearBottom:
                    return LeftRearBottom;
                case Corner.LeftRearTop:
                    return LeftRearTop;
                case Corner.RightFrontBottom:
                    return RightFrontBottom;
                case Corner.RightFrontTop:
                    return RightFrontTop;
                case Corner.RightRearBottom:
                    return RightRearBottom;
                case Corner.RightRearTop:
                    return RightRearTop;
            }
            // This is reached only for an unknown corner value, which falls back to the left front
            // bottom corner.
            return LeftFrontBottom;
        }

        protected static SpacePoint getDiff(SpacePoint point1, SpacePoint point2)
        {
            var X = point1.X - point2.X;
            var Y = point1.Y - point2.Y;
            var Z = point1.Z - point2.Z;
            return new SpacePoint(X, Y, Z);
        }

        /// <summary>
        /// Минимальное расстояние от исходной точки до самого близкого угла коробки
        /// </summary>
        public float MinDistanceFromInitialPoint
        {
            get
            {
                if (!_distancesEvaluated)
                    RecalcDistances();
                return _MinDistance;
            }
        }

        /// <summary>
        /// Максимальное расстояние от исходной точки до самого далёкого угла коробки
        /// </summary>
        public float MaxDistanceFromInitialPoint
        {
            get
            {
                if (!_distancesEvaluated)
                    RecalcDistances();
                return _MaxDistance;
            }
        }

        private float getMaxX()
        {
            // The maximum bounds are taken from RightFrontTop and the minimum bounds from
            // LeftRearBottom. This holds only while the half sizes are not negative.
            float x = RightFrontTop.X;
            return x;
        }

        private float getMaxY()
        {
            var y = RightFrontTop.Y;
            return y;
        }

        private float getMaxZ()
        {
            var z = RightFrontTop.Z;
            return z;
        }

        private float getMinX()
        {
            var x = LeftRearBottom.X;
            return x;
        }

        private float getMinY()
        {
            var y = LeftRearBottom.Y;
            return y;
        }

        private float getMinZ()
        {
            var z = LeftRearBottom.Z;
            return z;
        }

        private void EnsureMaxValues()
        {
            if (!_maxValuesValid)
            {
                _maxValues[0] = getMaxX();
                _maxValues[1] = getMaxY();
                _maxValues[2] = getMaxZ();
                _maxValuesValid = true;
            }
        }

        private void EnsureMinValues()
        {
            if (!_minValuesValid)
            {
                _minValues[0] = getMinX();
                _minValues[1] = getMinY();
                _minValues[2] = getMinZ();
                _minValuesValid = true;
            }
        }

        /// <summary>
        /// Максимальное значение по оси X
        /// </summary>
        public float MaxX { get => getMaxX(); }

        /// <summary>
        /// Максимальное значение по оси Y
        /// </summary>
        public float MaxY { get => getMaxY(); }
        /// <summary>
        /// Максимальное значение по оси Z
        /// </summary>
        public float MaxZ { get => getMaxZ(); }

        /// <summary>
        /// Минимальное значение по оси X
        /// </summary>
        public float MinX { get => getMinX(); }
        /// <summary>
        /// Минимальное значение по оси Y
        /// </summary>
        public float MinY { get => getMinY(); }
        /// <summary>
        /// Минимальное значение по оси Z
        /// </summary>
        public float MinZ { get => getMinZ(); }


        public virtual IPlacedBox GetBoxInAbsoluteCoordinates()
        {
            // The copy gets no container, so its coordinates are not converted a second time.
            var box = new PlacedBox(this);
            if (_Container != null)
            {
                // Both the center and the sizes go through the container's conversion.
                // CornersChanged is then needed because the fields were set directly, bypassing
                // the property setters.
                box._Center = _Container.RelToAbsolute(Center);
                box._dimensions = _Container.RelToAbsolute(_dimensions);
                box.CornersChanged();
            }
            return box;
        }

        /// <summary>
        /// Проверяет, не пересекается ли эта коробка с другой
        /// </summary>
        public bool IntersectsWith(IPlacedBox box)
        {
            // Overlap is defined as the other box's IsOutOf test failing. That test checks whether
            // the other box contains this box's center, so the check is not fully symmetric.
            bool isIntersects = !box.IsOutOf(this);
            return isIntersects;
        }

        /// <summary>
        /// Проверяет, не пересекается ли эта коробка с какой-либо из переданных
        /// </summary>
        /// <param name="boxes"></param>
        /// <param name="overlapped"></param>
        /// <returns></returns>
        public bool IntersectsWithAny(IEnumerable<IPlacedBox> boxes, out IPlacedBox overlapped)
        {
            foreach (IPlacedBox box in boxes)
            {
                // Only a reference to this same object is skipped. An equal copy still counts as
                // an overlap.
                if (box != this)
                {
                    if (IntersectsWith(box))
                    {
                        overlapped = box;
                        return true;
                    }
                }

            }
            overlapped = null;
            return false;
        }

        /// <summary>
        /// проверяет, не пересекается ли эта коробка с другой
        /// </summary>
        /// <param name="box">проверяемая коробка</param>
        /// <returns>true - коробки не пересекаются, false - коробки пересекаются</returns>
        public bool IsOutOf(IPlacedBox box)
        {
            // The center test catches the case where one box contains the other. Its bounds
            // include the faces.
            if (ContainsPoint(box.Center))
            {
                return false;
            }
            else
            {
                // Faces that only touch do not count as overlap. For example, MaxX 5 against the
                // other box's MinX 5 gives true.
                bool isNotOverlapped = ((MaxX <= box.MinX) || (MinX >= box.MaxX) || (MaxY <= box.MinY) || (MinY >= box.MaxY)) || (MaxZ <= box.MinZ || MinZ >= box.MaxZ);
                return isNotOverlapped;
            }
        }

        /// <summary>
        /// проверяет, не пересекается ли эта коробка с другой - два прямоугольника проверяются на пересечение и один из углов указанной грани находится внутри первой коробки
        /// </summary>
        /// <param name="box">коробка, с которой осуществляется проверка</param>
        /// <returns>true - коробки пересекаются, false - коробки не пересекаются</returns>
        private bool ContainsSomeCorner(IPlacedBox box)
        {
            var corners = box.GetCorners();
            try
            {
                // First throws when no corner lies strictly inside, and the catch turns that into
                // false.
                corners.First((corner) => ContainsPointInside(corner));
                return true; 
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Выбрать углы указанной коробки
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public static SpacePoint[] getCorners(IPlacedBox box)
        {
            SpacePoint[] ret = new SpacePoint[8];
            ret[0] = box.LeftRearBottom;
            ret[1] = box.LeftFrontBottom;
            ret[2] = box.RightFrontBottom;
            ret[3] = box.RightRearBottom;
            ret[4] = box.LeftRearTop;
            ret[5] = box.LeftFrontTop;
            ret[6] = box.RightFrontTop;
            ret[7] = box.RightRearTop;
            return ret;
        }

        /// <summary>
        /// проверяет, содержит ли одна коробка все углы другой коробки
        /// </summary>
        /// <param name="box">проверяемый прямоугольник</param>
        /// <returns>true - содержит, false - не содержит</returns>
        private bool ContainsAllCorners(IPlacedBox box)
        {
            SpacePoint[] corners = box.GetCorners();
            // Corners lying on a face count as contained.
            return corners.All((corner) => ContainsPoint(corner));
        }

        /// <summary>
        /// проверяет, что указанная точка строго внутри коробки
        /// </summary>
        /// <param name="point">проверяемая точка</param>
        /// <returns>true - внутри, false - не внутри</returns>
        public bool ContainsPointInside(SpacePoint point)
        {
            // Points on a face are not inside.
            return (MinX < point.X && point.X < MaxX && MinY < point.Y && point.Y < MaxY && MinZ < point.Z && point.Z < MaxZ);
        }

        /// <summary>
        /// проверяет, что указанная точка внутри коробки
        /// </summary>
        /// <param name="point">проверяемая точка</param>
        /// <returns>true - внутри, false - не внутри</returns>
        public bool ContainsPoint(SpacePoint point)
        {
            return (MinX <= point.X && point.X <= MaxX && MinY <= point.Y && point.Y <= MaxY && MinZ <= point.Z && point.Z <= MaxZ);
        }


        /// <summary>
        /// проверяет, входит ли коробка целиком в указанный контейнер
        /// </summary>
        /// <param name="container">проверяемый контейнер</param>
        /// <returns>true - входит, false - не входит</returns>
        public bool IsInPlacedBox(IPlacedBox container)
        {
            if (container is PlacedBox)
            {
                var cont = container as PlacedBox;
                // The bounds are compared directly, so coincident faces still count as inside.
                var ret = MaxX <= cont.MaxX && MinX >= cont.MinX && MaxY <= cont.MaxY && MinY >= cont.MinY && MaxZ <= cont.MaxZ && MinZ >= cont.MinZ;
                return ret;
            }
            else
            {
                // Other implementations are first copied into a PlacedBox, which then checks that
                // it contains all eight corners.
                var rct = new PlacedBox(container);
                return rct.ContainsAllCorners(this);
            }
        }

        public bool IntersectsWithAny(List<IPlacedBox> list)
        {
            // This overload does not skip this box. If the box is in the list, it matches itself,
            // because its own center lies within its own bounds.
            return list.Exists(packet => IntersectsWith(packet));
        }

        public bool IntersectsWithAny(List<IPlacedBox> list, out IPlacedBox affectedPacket)
        {
            // Like the overload above, this does not skip this box, so the result stops at the
            // first match in list order.
            foreach (var packet in list)
                if (IntersectsWith(packet))
                {
                    affectedPacket = packet;
                    return true;
                }
            affectedPacket = null;
            return false;
        }
    }
}
