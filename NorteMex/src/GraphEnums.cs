using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorteMex
{
    /// <summary>
    /// ChartStyle.
    /// </summary>
    public enum ChartStyle
    {
        /// <summary>
        /// Bars.
        /// </summary>
        Bars = 1,
        /// <summary>
        /// Lines.
        /// </summary>
        Lines = 2,
        /// <summary>
        /// Stalks.
        /// </summary>
        Stalks = 4,
        /// <summary>
        /// Pie
        /// </summary>
        Pie = 8
    }

    /// <summary>
    /// InCircle writes captions inside the slices instead of a separate legend. PieLegendFromString
    /// maps unknown text to None.
    /// </summary>
    public enum PieLegendPositionEnum
    {
        None = 0, Left = 1, Right = 2, Down = 3, InCircle = 4
    }

    /// <summary>
    /// None skips the legend and reserves no space for it.
    /// </summary>
    public enum LegendPositionEnum
    {
        None = 0, Left = 1, Right = 2, Down = 3
    }
}
