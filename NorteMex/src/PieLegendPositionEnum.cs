namespace NorteMex
{
    // ===================================================================
    // File:          PieLegendPositionEnum.cs
    //
    // Purpose:       Definition of legend positioning for Pie Charts
    // ===================================================================


    public enum PieLegendPositionEnum
    {
        None = 0,

        Down = 1,

        Left = 2,

        Right = 3,

        /// <summary>
        /// Only pie legends have this option; values 0 to 3 equal those in LegendPositionEnum.
        /// </summary>
        InCircle = 4
    }
}
