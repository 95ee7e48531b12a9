using System.Globalization;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Точка в пространстве. Структура: присваивание копирует координаты,
    /// поэтому коробки могут хранить и менять свои точки на месте (Set, AssignFrom)
    /// </summary>
    public struct SpacePoint
    {
        /// <summary>
        /// координата по оси X (длина)
        /// </summary>
        public float X { get; set; }
        /// <summary>
        /// координата по оси Y (глубина)
        /// </summary>
        public float Y { get; set; }
        /// <summary>
        /// координата по оси Z (высота)
        /// </summary>
        public float Z { get; set; }

        public SpacePoint(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// создаёт копию точки
        /// </summary>
        public SpacePoint(SpacePoint point) : this(point.X, point.Y, point.Z)
        {
        }

        /// <summary>
        /// задать все три координаты
        /// </summary>
        public void Set(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// перенять координаты другой точки
        /// </summary>
        public void AssignFrom(SpacePoint point)
        {
            Set(point.X, point.Y, point.Z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}; {1}; {2}", X, Y, Z);
        }
    }
}
