namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents contract to handle conference participat view on client UI
    /// </summary>
    public interface IViewConferenceParticipnat
    {
        /// <summary>
        /// Gets or sets the participnats.
        /// </summary>
        /// <value>The participnats.</value>
        List<ConferenceParticipant> Participnats { get; set; }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ShowMessage(string message);

        /// <summary>
        /// Shows the add participant view.
        /// </summary>
        /// <param name="blScheduleEditConference">The bl schedule edit conference.</param>
        void ShowAddParticipantView(BlScheduleEditConference blScheduleEditConference);

        /// <summary>
        /// Call this method to reresh data in ui
        /// </summary>
        void RefreshData();
    }
}
