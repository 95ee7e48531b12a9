namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// Filling method
    /// </summary>
    public enum EnumFillingMethod
    {
        /// <summary>
        /// Filling by main row. Algorithm tries to create rows of equal height
        /// </summary>
        FillMainRow,

        /// <summary>
        /// Corner filling. Algorithm tries to place boxes tightly together
        /// </summary>
        FillFromCorner
    }
}
