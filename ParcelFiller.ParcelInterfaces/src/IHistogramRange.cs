namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Один интервал гистограммы
    /// </summary>
    public interface IHistogramRange
    {
        float Min { get; }
        float Max { get; }

        /// <summary>
        /// доля попаданий в интервал, в процентах
        /// </summary>
        float Percent { get; }
    }
}
