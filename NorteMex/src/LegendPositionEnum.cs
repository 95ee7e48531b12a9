/*
 * Lists legend placements as plain numbered values, with no Flags attribute, unlike chart styles.
 */
namespace NorteMex
{
    // ===================================================================
    // File:          LegendPositionEnum.cs
    //
    // Purpose:       Definition of legend positioning 
    // ===================================================================


    public enum LegendPositionEnum
    {
        /// <summary>
        /// Zero, the default of an unset field, means None.
        /// </summary>
        None = 0,

        Down = 1,

        Left = 2,

        Right = 3
    }
}
