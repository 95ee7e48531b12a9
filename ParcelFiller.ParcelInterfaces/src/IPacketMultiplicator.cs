namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Несколько одинаковых товаров, уложенных как один пакет: сколько их по каждой оси
    /// </summary>
    public interface IPacketMultiplicator
    {
        int X { get; }
        int Y { get; }
        int Z { get; }

        /// <summary>
        /// всего товаров в пакете
        /// </summary>
        int Count { get; }
    }
}
