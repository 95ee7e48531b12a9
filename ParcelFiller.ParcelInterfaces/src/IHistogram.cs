using System.Collections.Generic;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Гистограмма результатов
    /// </summary>
    public interface IHistogram
    {
        float Min { get; }
        float Max { get; }
        float MinHit { get; }
        float MaxHit { get; }
        int TotalHits { get; }

        /// <summary>
        /// наибольший процент среди интервалов
        /// </summary>
        float MaxPercent { get; }

        IEnumerable<IHistogramRange> Ranges { get; }

        /// <summary>
        /// интервал, в который попадает значение, или null
        /// </summary>
        IHistogramRange FindRange(float value);

        IHistogram Clone(float min, float max, float step);
    }
}
