namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Коробка с массой
    /// </summary>
    public interface IBoxWithWeight : IBox
    {
        /// <summary>
        /// Масса
        /// </summary>
        double Weight { get; }
    }
}
