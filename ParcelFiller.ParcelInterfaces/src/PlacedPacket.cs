namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Товар, размещённый в ящике: закреплённая коробка с данными товара
    /// </summary>
    public class PlacedPacket : PlacedBox, IPlacedPacket
    {
        /// <summary>
        /// создаёт размещаемую копию товара; если товар уже размещён, копируется и его положение
        /// </summary>
        /// <param name="packet">товар</param>
        public PlacedPacket(IPacket packet) : base(packet)
        {
            Id = packet.Id;
            Name = packet.Name;
            CatalogueNumber = packet.CatalogueNumber;
            Weight = packet.Weight;
            Fragile = packet.Fragile;
            PackedCount = packet.PackedCount;
            Multiplicator = packet.Multiplicator;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string CatalogueNumber { get; set; }
        public double Weight { get; private set; }
        public bool Fragile { get; set; }
        public int PackedCount { get; set; }
        public IPacketMultiplicator Multiplicator { get; set; }

        /// <summary>
        /// Товар, который нельзя переворачивать, кладётся только плашмя вдоль осей X или Y:
        /// укладка на грань и вдоль оси Z его бы перевернули
        /// </summary>
        /// <param name="axis">ось, вдоль которой лежит товар</param>
        /// <param name="onCant">на грань</param>
        public bool isDisabledOrientation(Axis axis, bool onCant)
        {
            if (!KeepUpSide)
                return false;
            return onCant || axis == Axis.Z;
        }

        /// <summary>
        /// копия товара в абсолютных координатах; копия не привязана к ящику
        /// </summary>
        public override IPlacedBox GetBoxInAbsoluteCoordinates()
        {
            var packet = new PlacedPacket(this);
            if (Container != null)
            {
                packet.Center = Container.RelToAbsolute(Center);
                packet.Dimensions = Container.RelToAbsolute(new Dimensions(Dimensions));
            }
            return packet;
        }

        public IPlacedPacket ToAbsoluteCoordinates()
        {
            return (IPlacedPacket)GetBoxInAbsoluteCoordinates();
        }
    }
}
