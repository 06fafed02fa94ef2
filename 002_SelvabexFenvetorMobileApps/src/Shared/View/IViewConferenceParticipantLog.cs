namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents View contracts for conference participant log view
    /// </summary>
    public interface IViewConferenceParticipantLog
    {
        /// <summary>
        /// Gets or sets the participants.
        /// </summary>
        /// <value>The participants.</value>
        List<ParticipantCdr> Participants { get; set; }

        /// <summary>
        /// Gets or sets the selected participant.
        /// </summary>
        /// <value>The selected participant.</value>
        ParticipantCdr SelecedParticipant { get; set; }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        string SearchText { get; set; }

        /// <summary>
        /// Shows the participant log detial view.
        /// </summary>
        /// <param name="blConferenceLog">The bl conference log.</param>
        void ShowParticipantLogDetialView(BlConferenceLog blConferenceLog);

        /// <summary>
        /// Call this method to reload 
        /// </summary>
        void ReloadView();
    }
}
