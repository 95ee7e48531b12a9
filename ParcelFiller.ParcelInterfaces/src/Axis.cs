namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Ось пространства. Длина лежит по оси X, ширина по Y, высота по Z,
    /// поэтому Length, Width и Height - другие имена тех же осей
    /// </summary>
    public enum Axis
    {
        X = 0,
        Y = 1,
        Z = 2,
        /// <summary>
        /// все оси сразу (без поворота)
        /// </summary>
        XYZ = 3,

        Length = X,
        Width = Y,
        Height = Z,

        AXIS_X = X,
        AXIS_Y = Y,
        AXIS_Z = Z
    }
}
