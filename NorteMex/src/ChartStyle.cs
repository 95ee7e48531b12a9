/*
 * Lists chart styles as bit flags, so one value can combine several styles.
 */
namespace NorteMex
{
    using System;

    // ===================================================================
    // File:          ChartStyle.cs
    //
    // Purpose:       Definition of Chart Types
    // ===================================================================

    [Flags]
    public enum ChartStyle
    {
        none = 0,
        /// <summary>
        /// Each style is a distinct bit; Bars | Lines gives 3.
        /// </summary>
        Bars = 1,
        Lines = 2,
        Stalks = 4,
        Pie = 8
    }
}
