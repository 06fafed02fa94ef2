namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System;
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents audio/conference console operations
    /// </summary>
    public interface IViewAudioConsole
    {
        /// <summary>
        /// Call this method to show error if any and hide console
        /// </summary>
        /// <param name="error">Message in the Form of Error for user</param>
        void ShowError(string error);

        /// <summary>
        /// Call this method to show error if any and hide console
        /// </summary>
        /// <param name="error">Message in the Form of Error for user</param>
        void ShowErrorAndClose(string error);

        /// <summary>
        /// Call this method to show message alert
        /// </summary>
        /// <param name="msg">Message in the Form of message for user</param>
        void ShowMessage(string msg);

        /// <summary>
        /// Call this method to show message alert any and hide console
        /// </summary>
        /// <param name="msg">Message in the Form of message for user</param>
        void ShowMessageAndClose(string msg);

        /// <summary>
        /// Gets or sets a value indicating whether the conference is running.
        /// </summary>
        /// <value>
        /// <c>true</c> if the conference is running; otherwise, <c>false</c>.
        /// </value>
        bool IsConferenceRunning { get; set; }

        /// <summary>
        /// Gets or sets the name of the conference.
        /// </summary>
        /// <value>
        /// The name of the conference.
        /// </value>
        string ConferenceName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether recording disallowed.
        /// </summary>
        /// <value>
        /// <c>true</c> if recording disallowed; otherwise, <c>false</c>.
        /// </value>
        bool RecordingDisallowed { get; set; }

        /// <summary>
        /// Gets or sets the conference running info.
        /// </summary>
        /// <value>
        /// The conference running info.
        /// </value>
        ConferenceLiveDetail ConferenceRunningInfo { get; set; }

        /// <summary>
        /// Gets or sets the participants.
        /// </summary>
        /// <value>
        /// The participants.
        /// </value>
        List<ConferenceLiveParticipant> Participants { get; set; }

        /// <summary>
        /// Gets or sets the talkers participants list.
        /// </summary>
        /// <value>
        /// The talkers participants list.
        /// </value>
        List<string> TalkerParticipantsId { get; set; }

        /// <summary>
        /// Gets or sets the participant search text.
        /// </summary>
        /// <value>
        /// The participant search text.
        /// </value>
        string ParticipantSearchText { get; set; }

        /// <summary>
        /// Stops the audio console.
        /// </summary>
        void StopAudioConsole();

        /// <summary>
        /// Call this method to reload conference detail
        /// </summary>
        void ReloadConference();

        /// <summary>
        /// Call this method to reload participants list
        /// </summary>
        void ReloadParticipants();

        /// <summary>
        /// Call this method to start audio console
        /// </summary>
        void ReStartAudioConsole();

        /// <summary>
        /// Closes the view.
        /// </summary>
        void CloseView();

        /// <summary>
        /// Executes the in main thread.
        /// </summary>
        /// <param name="action">The action.</param>
        void ExecuteInMainThread(Action action);

        /// <summary>
        /// Shows the join conference view.
        /// </summary>
        /// <param name="blJoinConference">The bl join conference.</param>
        void ShowJoinConferenceView(BlJoinConference blJoinConference);

        /// <summary>
        /// Shows the dialout view.
        /// </summary>
        /// <param name="blDialout">The bl dialout.</param>
        void ShowDialoutView(BlDialout blDialout);

        /// <summary>
        /// Shows the invite view.
        /// </summary>
        /// <param name="inviteBl">Modal view</param>
        void ShowInviteView(Blinvite inviteBl);

        /// <summary>
        /// Shows the setting view.
        /// </summary>
        /// <param name="blAudioConsole">The bl audio console.</param>
        void ShowSettingView(BlAudioConsole blAudioConsole);
    }
}
