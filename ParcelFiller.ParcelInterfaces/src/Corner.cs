namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Угол коробки. Левый - меньший X, задний - меньший Y, нижний - меньший Z
    /// </summary>
    public enum Corner
    {
        LeftFrontBottom = 0,
        RightFrontBottom = 1,
        LeftRearBottom = 2,
        RightRearBottom = 3,
        LeftFrontTop = 4,
        RightFrontTop = 5,
        LeftRearTop = 6,
        RightRearTop = 7,

        /// <summary>
        /// левый нижний угол - начало укладки
        /// </summary>
        LeftLowerCorner = LeftFrontBottom,

        /// <summary>
        /// коробка справа от точки: её левый задний нижний угол в заданной точке
        /// </summary>
        RIGHTSIDEREARBOTTOM = LeftRearBottom
    }
}
