namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    /// <summary>
    /// Enum defining type of recurring conference
    /// </summary>
    public enum RecurringType
    {
        /// <summary>Non Recurring</summary> 
        Never,
        /// <summary>Daily Recurring</summary>
        Daily,
        /// <summary>Weekly Recurring</summary>
        Weekly,
        /// <summary>Recurring Every 2 week</summary>
        EveryTwoWeek,
        /// <summary>Recurring Monthly</summary>
        Monthly,
        /// <summary>Recurring Yearly</summary>
        Yearly
    }
}
