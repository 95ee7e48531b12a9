namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Прямоугольная коробка
    /// </summary>
    public interface IBox
    {
        /// <summary>
        /// размер по оси X
        /// </summary>
        float Length { get; }
        /// <summary>
        /// размер по оси Y
        /// </summary>
        float Width { get; }
        /// <summary>
        /// размер по оси Z
        /// </summary>
        float Height { get; }

        /// <summary>
        /// коробку нельзя переворачивать лицом вниз
        /// </summary>
        bool KeepUpSide { get; set; }

        float Volume { get; }

        /// <summary>
        /// внутренняя коробка, или сама коробка, если внутренней нет
        /// </summary>
        IBox InnerBox { get; }

        bool FitsIn(IBox container);

        void RotateX();
        void RotateY();
        void RotateZ();
    }
}
