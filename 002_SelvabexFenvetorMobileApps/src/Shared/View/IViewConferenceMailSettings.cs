namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Interface to handle conference to preferences mail setting
    /// </summary>
    public interface IViewConferenceMailSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether [conference locked reminder].
        /// </summary>
        /// <value>
        /// <c>true</c> if [conference locked reminder]; otherwise, <c>false</c>.
        /// </value>
        bool ConferenceLockedReminder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [conference post call report].
        /// </summary>
        /// <value>
        /// <c>true</c> if [conference post call report]; otherwise, <c>false</c>.
        /// </value>
        bool ConferencePostCallReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [conference recording report].
        /// </summary>
        /// <value>
        /// <c>true</c> if [conference recording report]; otherwise, <c>false</c>.
        /// </value>
        bool ConferenceRecordingReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show conference recording report].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show conference recording report]; otherwise, <c>false</c>.
        /// </value>
        bool ShowConferenceRecordingReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [conference start notification].
        /// </summary>
        /// <value>
        /// <c>true</c> if [conference start notification]; otherwise, <c>false</c>.
        /// </value>
        bool ConferenceStartNotification { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [conference wait for moderator reminder].
        /// </summary>
        /// <value>
        /// <c>true</c> if [conference wait for moderator reminder]; otherwise, <c>false</c>.
        /// </value>
        bool ConferenceWaitForModeratorReminder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [reserved conference start reminder].
        /// </summary>
        /// <value>
        /// <c>true</c> if [reserved conference start reminder]; otherwise, <c>false</c>.
        /// </value>
        bool ReservedConferenceStartReminder { get; set; }

        /// <summary>
        /// Gets or sets the reserved conferene start reminder minutes.
        /// </summary>
        /// <value>
        /// The reserved conferene start reminder minutes.
        /// </value>
        int ReservedConfereneStartReminderMinutes { get; set; }
    }
}
