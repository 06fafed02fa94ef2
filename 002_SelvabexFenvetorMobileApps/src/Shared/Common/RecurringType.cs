namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    /// <summary>
    /// Represents recuuring interval 
    /// </summary>
    public enum RecurringType
    {
        /// <summary>
        /// Never repeats
        /// </summary>
        Never = 0,

        /// <summary>
        /// Daily
        /// </summary>
        Daily = 1,

        /// <summary>
        /// weekly
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Every two week
        /// </summary>
        EveryTwoWeek = 3,

        /// <summary>
        /// Monthly
        /// </summary>
        Monthly = 4,

        /// <summary>
        /// Yearly 
        /// </summary>
        Yearly = 5
    }
}
