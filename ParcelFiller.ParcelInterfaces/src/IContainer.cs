using System.Collections.Generic;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Ящик: закреплённая коробка со своей системой координат (начало в центре),
    /// товарами и вложенными ящиками
    /// </summary>
    public interface IContainer : IPlacedBox
    {
        string Name { get; set; }

        IContainer ParentContainer { get; }

        /// <summary>
        /// глубина вложения, у верхнего ящика 0
        /// </summary>
        int NestingDepth { get; }

        /// <summary>
        /// товары, лежащие прямо в этом ящике
        /// </summary>
        List<IPlacedPacket> Packets { get; }

        /// <summary>
        /// товары этого ящика и всех вложенных
        /// </summary>
        List<IPlacedPacket> AllPackets { get; }

        List<IPlacedPacket> AllPacketsInContainerCoordinates { get; }

        List<IPlacedBox> GetAllPacketsInAbsCoordinates();

        List<IContainer> Containers { get; }

        IContainer TopContainer { get; }

        bool IsEmpty { get; }

        bool IsFinished { get; }

        /// <summary>
        /// из координат ящика в координаты родителя
        /// </summary>
        SpacePoint RelToParent(SpacePoint point);
        Dimensions RelToParent(Dimensions ownDimensions);

        /// <summary>
        /// из координат ящика в абсолютные координаты
        /// </summary>
        SpacePoint RelToAbsolute(SpacePoint point);
        Dimensions RelToAbsolute(Dimensions dimensions);
    }
}
