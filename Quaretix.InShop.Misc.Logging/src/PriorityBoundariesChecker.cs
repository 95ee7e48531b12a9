namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// Zajistuje, ze pri vdechani logovacich pozadavku (IMessageLogRequest a IActionLogRequest) a nastavovani atributu Priority
    /// dostane to byt neco v mezich 1 - 10.
    /// </summary>
    public class PriorityBoundariesChecker
    {
        /// <summary>
        /// The bounds are public constants because the Priority setters of the request classes
        /// clamp against them directly.
        /// </summary>
        public const int minBoundaryValue = 1;
        public const int maxBoundaryValue = 10;

        /// <summary>
        /// Zajistuje, ze pri vdechani logovacich pozadavku (IMessageLogRequest a IActionLogRequest) a nastavovani atributu Priority
        /// dostane to byt neco v mezich minBoundaryValue - maxBoundaryValue.
        /// </summary>
        /// <param name="priority">Hodnota na overeni</param>
        /// <returns>Nova hodnota</returns>
        public static int CheckBoundary(int priority)
        {
            // This clamps the value rather than rejecting it. Example: 0 or Int32.MinValue becomes
            // 1, 15 becomes 10, and 7 is returned unchanged.
            if (priority < minBoundaryValue || priority > maxBoundaryValue)
            {
                if (priority < minBoundaryValue)
                    return minBoundaryValue;
                else
                    return maxBoundaryValue;
            }
            return priority;
        }
    }
}
