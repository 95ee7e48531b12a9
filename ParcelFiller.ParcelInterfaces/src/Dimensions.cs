using System.Globalization;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Размеры коробки: длина по оси X, ширина по оси Y, высота по оси Z
    /// </summary>
    public class Dimensions
    {
        public Dimensions()
        {
        }

        public Dimensions(float length, float width, float height)
        {
            Length = length;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// создаёт копию размеров
        /// </summary>
        public Dimensions(Dimensions dimensions) : this(dimensions.Length, dimensions.Width, dimensions.Height)
        {
        }

        public float Length { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        /// <summary>
        /// половина длины (расстояние от центра до грани)
        /// </summary>
        public float Length_2 => Length / 2;
        /// <summary>
        /// половина ширины
        /// </summary>
        public float Width_2 => Width / 2;
        /// <summary>
        /// половина высоты
        /// </summary>
        public float Height_2 => Height / 2;

        /// <summary>
        /// поворот на 90 градусов вокруг оси X: меняются ширина и высота
        /// </summary>
        public Dimensions GetRotatedAlongX()
        {
            return new Dimensions(Length, Height, Width);
        }

        /// <summary>
        /// поворот на 90 градусов вокруг оси Y: меняются длина и высота
        /// </summary>
        public Dimensions GetRotatedAlongY()
        {
            return new Dimensions(Height, Width, Length);
        }

        /// <summary>
        /// поворот на 90 градусов вокруг оси Z: меняются длина и ширина
        /// </summary>
        public Dimensions GetRotatedAlongZ()
        {
            return new Dimensions(Width, Length, Height);
        }

        /// <summary>
        /// упорядочить размеры: длина &gt;= ширина &gt;= высота (коробка лежит плашмя)
        /// </summary>
        public void Sort()
        {
            SortLW();
            if (Width < Height)
            {
                float h = Height;
                Height = Width;
                Width = h;
                SortLW();
            }
        }

        /// <summary>
        /// упорядочить только длину и ширину (длина &gt;= ширина), высота остаётся
        /// </summary>
        public void SortLW()
        {
            if (Length < Width)
            {
                float l = Length;
                Length = Width;
                Width = l;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} × {1} × {2}", Length, Width, Height);
        }
    }
}
