using System.Collections.Generic;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Закреплённая в пространстве коробка
    /// </summary>
    public interface IPlacedBox : IBox
    {
        SpacePoint Center { get; }

        /// <summary>
        /// внутренняя коробка, или сама коробка, если внутренней нет
        /// </summary>
        IPlacedBox InnerPlacedBox { get; }

        #region углы
        SpacePoint LeftFrontBottom { get; set; }
        SpacePoint RightFrontBottom { get; set; }
        SpacePoint LeftRearBottom { get; set; }
        SpacePoint RightRearBottom { get; set; }
        SpacePoint LeftFrontTop { get; set; }
        SpacePoint RightFrontTop { get; set; }
        SpacePoint LeftRearTop { get; set; }
        SpacePoint RightRearTop { get; set; }
        #endregion

        float MinX { get; }
        float MaxX { get; }
        float MinY { get; }
        float MaxY { get; }
        float MinZ { get; }
        float MaxZ { get; }

        /// <summary>
        /// точка, от которой считаются расстояния до углов
        /// </summary>
        SpacePoint InitialPoint { get; set; }
        float MinDistanceFromInitialPoint { get; }
        float MaxDistanceFromInitialPoint { get; }

        /// <summary>
        /// все восемь вершин
        /// </summary>
        SpacePoint[] GetCorners();

        /// <summary>
        /// true - коробки не пересекаются
        /// </summary>
        bool IsOutOf(IPlacedBox box);

        bool IntersectsWithAny(IEnumerable<IPlacedBox> boxes, out IPlacedBox overlapped);

        /// <summary>
        /// копия коробки в абсолютных координатах
        /// </summary>
        IPlacedBox GetBoxInAbsoluteCoordinates();
    }
}
