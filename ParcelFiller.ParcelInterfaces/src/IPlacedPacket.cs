namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Товар, размещённый в ящике
    /// </summary>
    public interface IPlacedPacket : IPlacedBox, IPacket
    {
        /// <summary>
        /// ящик, в котором лежит товар
        /// </summary>
        IContainer Container { get; }

        /// <summary>
        /// ящик верхнего уровня (под посылкой)
        /// </summary>
        IContainer MainContainer { get; }

        /// <summary>
        /// копия товара в абсолютных координатах
        /// </summary>
        IPlacedPacket ToAbsoluteCoordinates();
    }
}
