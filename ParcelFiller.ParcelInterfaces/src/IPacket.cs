namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Товар
    /// </summary>
    public interface IPacket : IBoxWithWeight
    {
        /// <summary>
        /// Внутренний номер
        /// </summary>
        int Id { get; set; }

        string Name { get; }

        string CatalogueNumber { get; }

        bool Fragile { get; }

        /// <summary>
        /// Сколько товаров размещено как весь пакет
        /// </summary>
        int PackedCount { get; }

        IPacketMultiplicator Multiplicator { get; }
    }
}
