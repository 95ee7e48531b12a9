namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// A reason why filling packets into a container failed
    /// </summary>
    public enum EnumFailReason
    {
        /// <summary>
        /// Filling successful
        /// </summary>
        None,

        /// <summary>
        /// Filling failed because packets volume is bigger than container volume
        /// </summary>
        InsufficientVolume,

        /// <summary>
        /// Filling failed because some packet is bigger than container and container can not be rotated
        /// </summary>
        PacketSizeExceedsParcel,

        /// <summary>
        /// Filling failed because some packet remained unpacked
        /// </summary>
        RemainsPackets
    }
}
