namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// A decision according to the decision tree of parcel filling algorithm. Used for evaluation purposes
    /// </summary>
    public enum DecisionType
    {
        /// <summary>
        /// Unfinish main row and add secondary packet. If secondary packet does not fit there as well, finish main row and attempt to place secondary packet somewhere else
        /// </summary>
        UnfinishMainRow,

        /// <summary>
        /// Omit first packet and take next in line
        /// </summary>
        OmitFirst,

        /// <summary>
        /// Take another packet as main packet. If new packet does not fit, attempt to insert next packet as well
        /// </summary>
        TakeNext,

        /// <summary>
        /// Filling point does not exist or packet does not fit at all
        /// </summary>
        OnCant,

        /// <summary>
        /// Any remaining boxes are placed together as one
        /// </summary>
        NotSplitContainer,

        /// <summary>
        /// Change box orientation because boxes dimensions are equal in at least one dimension
        /// </summary>
        Orientation,

        /// <summary>
        /// Place box height-wise because there does not exists bigger empty space available
        /// </summary>
        FirstHeightWise,

        /// <summary>
        /// Place box lenght-wise, i.e. adding box to source point increase in X dimension
        /// </summary>
        LengthWise,

        /// <summary>
        /// Add opposite corner point to points that can accept filling packet
        /// </summary>
        AddOppositeCorner,

        /// <summary>
        /// Attempt to pack remaining packet into next available point
        /// </summary>
        TryNextPoint
    }
}
