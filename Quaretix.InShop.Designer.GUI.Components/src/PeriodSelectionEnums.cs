/*
 * Enumerations of period kinds for date selection: calendar units, named shorthand ranges, and
 * selection modes. None has explicit values, so members number from zero in declared order.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum PeriodTypeEnum
    {
        Year,
        Month,
        Week,
        Day,
        Custom
    }

    public enum ShorthandPeriodEnum
    {
        None,
        ThisMonth,
        LastMonth,
        ThisWeek,
        LastWeek,
        Today,
        Yesterday,
        Last30Days,
        Last10Days,
        Last3Days,
        ThisYear,
        LastYear,
        Last7Days,
        Last90Days
    }

    public enum PeriodSelectionTypeEnum
    {
        YearMonth,
        Week,
        Day,
        Custom
    }
}
