namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Посылка: ящик верхнего уровня с группами товаров
    /// </summary>
    public interface IParcel : IContainer
    {
        IContainer SideContainer { get; }
        IContainer BackContainer { get; }
        IContainer CornerContainer { get; }

        /// <summary>
        /// заполненный объём в процентах
        /// </summary>
        double FilledVolumePercentage { get; }
    }
}
