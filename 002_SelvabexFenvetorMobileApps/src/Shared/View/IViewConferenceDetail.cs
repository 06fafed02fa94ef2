namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

    /// <summary>
    /// Represents conference detail view on UI
    /// </summary>
    public interface IViewConferenceDetail
    {
        /// <summary>
        /// Gets or sets the conf.
        /// </summary>
        /// <value>The conf.</value>
        EnConference Conf { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        string StartTime { get; set; }

        /// <summary>
        /// Show the conference detail
        /// </summary>
        void ShowDetail();

        /// <summary>
        /// Shows the invite view.
        /// </summary>
        /// <param name="inviteBl">Modal view</param>
        void ShowInviteView(Blinvite inviteBl);

        /// <summary>
        /// Shows the edit schedule view.
        /// </summary>
        /// <param name="editScheduleBl">Modal view</param>
        void ShowEditScheduleView(BlScheduleEditConference editScheduleBl);

        /// <summary>
        /// Show the message if any
        /// </summary>
        /// <param name="message">Message to display</param>
        void ShowMessage(string message);

        /// <summary>
        /// Shows the join conference view.
        /// </summary>
        /// <param name="blJoinConference">The bl join conference.</param>
        void ShowJoinConferenceView(BlJoinConference blJoinConference);
    }
}
