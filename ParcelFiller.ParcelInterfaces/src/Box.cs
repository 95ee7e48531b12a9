using System;
using System.Linq;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Прямоугольная коробка
    /// </summary>
    public class Box : IBox
    {
        // фактически оболочка
        protected IBox _innerBox;

        // размеры коробки
        protected Dimensions _dimensions = new Dimensions(0,0,0);

        protected bool _keepUpSide = false;


        /// <summary>
        /// создаёт пустую коробку
        /// </summary>
        protected Box()
        {
            _dimensions = new Dimensions();
        }

        /// <summary>
        /// создаёт коробку с указанными размерами, лицом вверх, не фиксированной позицией
        /// </summary>
        /// <param name="L">размер по оси X</param>
        /// <param name="W">размер по оси Y</param>
        /// <param name="H">размер по оси Z</param>
        /// <param name="keepUpSide">следить, чтобы коробка не переворачивалась лицом вниз</param>
        public Box(float L, float W, float H, bool keepUpSide)
        {
            _dimensions = new Dimensions(L, W, H);
            _keepUpSide = keepUpSide;
            _innerBox = null;
        }

        /// <summary>
        /// создаёт копию коробки
        /// </summary>
        /// <param name="box">копируемая коробка</param>
        public Box(IBox box) : this(box.Length, box.Width, box.Height, box.KeepUpSide)
        {
            // InnerBox returns the box itself when it has no inner box, so a nested copy is made
            // only for a real inner box. Without this check the constructor would recurse on the
            // same object forever.
            if (box != box.InnerBox)
            {
                _innerBox = new Box(box.InnerBox);
            }
        }

        /// <summary>
        /// размер по оси X, левая грань
        /// </summary>
        public float Length { get => _dimensions.Length; set => _dimensions.Length = value; }
        /// <summary>
        /// размер по оси Y, глубина
        /// </summary>
        public float Width { get => _dimensions.Width; set => _dimensions.Width = value; }
        /// <summary>
        /// размер по оси Z, нижняя грань
        /// </summary>
        public float Height { get => _dimensions.Height; set => _dimensions.Height = value; }

        /// <summary>
        /// Увеличить коробку, сохранив прежние размеры во внутренней коробке
        /// </summary>
        public void Expand(float l, float w, float h)
        {
            // The copy is taken before the sizes grow, so the inner box keeps the old sizes and
            // any inner chain the box already had.
            _innerBox = new Box(this);
            Length += l;
            Width += w;
            Height += h;
        }

        /// <summary>
        /// Создать внутреннюю коробку, уменьшенную на указанные величины
        /// </summary>
        public virtual void Shrink(float l, float w, float h)
        {
            // This replaces any existing inner box and starts from the outer sizes, so repeated
            // calls do not add up. For example, 10x8x6 shrunk by 1,1,1 gives an inner box of
            // 9x7x5.
            _innerBox = new Box(Length - l, Width - w, Height - h, KeepUpSide);
        }

        /// <summary>
        /// Указывает, может ли коробка быть переверута на грань
        /// </summary>
        public bool KeepUpSide { get => _keepUpSide; set { _keepUpSide = value; if (_innerBox != null) _innerBox.KeepUpSide = value; } }

        /// <summary>
        /// Объём короби
        /// </summary>
        public float Volume => Length * Width * Height;

        /// <summary>
        /// Наибольший из размеров коробки
        /// </summary>
        public virtual float GetMaxSize()
        {
            return Math.Max(Length, Math.Max(Width, Height));
        }


        /// <summary>
        /// Внутренняя коробка
        /// </summary>
        public IBox InnerBox { get { if (_innerBox != null) return _innerBox; return this; } }

        /// <summary>
        /// то же что InnerBox, только уже не интерфейс а класс
        /// </summary>
        /// <returns></returns>
        protected Box getInnerBox()
        {
            if (_innerBox != null && _innerBox is Box)
                return (Box)_innerBox;
            return null;
        }

        /// <summary>
        /// Повернуть коробку на 90 градусов вокруг оси X
        /// </summary>
        public virtual void RotateX()
        {
            // When KeepUpSide is set, the X and Y turns leave the sizes unchanged. The turn is
            // still passed to the inner box, which applies its own flag.
            if (!_keepUpSide)
                _dimensions = _dimensions.GetRotatedAlongX();
            _innerBox?.RotateX();
        }

        /// <summary>
        /// Повернуть коробку на 90 градусов вокруг оси Y
        /// </summary>
        public virtual void RotateY()
        {
            if (!_keepUpSide)
                _dimensions = _dimensions.GetRotatedAlongY();
            _innerBox?.RotateY();
        }

        /// <summary>
        /// Повернуть коробку на 90 градусов вокруг оси Z
        /// </summary>
        public virtual void RotateZ()
        {
            // A turn about Z is always applied, because it never changes which face points up.
            _dimensions = _dimensions.GetRotatedAlongZ();
            _innerBox?.RotateZ();
        }

        /// <summary>
        /// Является ли габаритная коробка меньшей, чем заданная
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public bool FitsIn(IBox container)
        {
            // The test works on copies, so sorting never changes this box or the container.
            var packageBox = new Box(this);
            // Box.InnerBox never returns null, so this throws only for other IBox implementations.
            if (container.InnerBox == null)
                throw new ArgumentNullException("container.InnerBox cannot be null");
            var containerBox = new Box(container.InnerBox);

            packageBox.SortSizes();

            // A box that may tip allows the container's sizes to be sorted fully as well. The flag
            // changes only on the copy.
            if (KeepUpSide == false)
                containerBox.KeepUpSide = false;

            containerBox.SortSizes();

            // Sorted sizes are compared pairwise. For example, 2x5x3 against 6x4x3 becomes 2,3,5
            // against 3,4,6, which fits.
            if ( packageBox.Length <= containerBox.Length
               && packageBox.Width <= containerBox.Width
               && packageBox.Height <= containerBox.Height)
                return true;
            return false;
        }

        /// <summary>
        /// Отсортировать длину, ширину, высоту на возрастающую последовательность
        /// </summary>
        public void SortSizes()
        {
            // With KeepUpSide set, only Length and Width are reordered, so Height stays on the Z
            // axis.
            if (!_keepUpSide)
                _dimensions.Sort();
            else
                _dimensions.SortLW();

            // An inner box that is not a Box is left unsorted.
            getInnerBox()?.SortSizes();
        }

        public override string ToString()
        {
            string s = $"{_dimensions}";
            if (KeepUpSide)
                s += ", keepUp";
            return s;
        }

    }

    /// <summary>
    /// Каробка с отсортированными по мере расположения размерами
    /// </summary>
    public class SortedBox : Box
    {
        /// <summary>
        /// создаёт копию коробки с отсортированными по мере расположения размерами
        /// </summary>
        /// <param name="box">копируемая коробка</param>
        public SortedBox(IBox box) : base(box)
        {
            // Sorting happens after the base copy, so the source box is not reordered.
            SortSizes();
        }
    }
}
