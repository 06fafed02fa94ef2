namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

    /// <summary>
    /// Represents contract to handle audio profile dashboard view
    /// </summary>
    public interface IViewAudioProfileDashboard
    {
        /// <summary>
        /// Gets or sets the audio profile.
        /// </summary>
        /// <value>The audio profile.</value>
        List<EnAudioProfile> AudioProfile { get; set; }

        /// <summary>
        /// Shows the add audio profile view.
        /// </summary>
        void ShowAddAudioProfileView();

        /// <summary>
        /// Shows the edit audio profile view.
        /// </summary>
        /// <param name="blAddEditAudioProfile">The bl add edit audio profile.</param>
        void ShowEditAudioProfileView(BlAddEditAudioProfile blAddEditAudioProfile);

        /// <summary>
        /// Joins the conference.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>Returns null if conference joined succefully else error message</returns>
        string JoinConference(string number);

        /// <summary>
        /// Show error if any.
        /// </summary>
        /// <param name="error">message in the form of error</param>
        void ShowError(string error);
    }
}
