using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Accessor for conference participant log view
    /// </summary>
    public interface IViewConferenceParticipantLog
    {
        /// <summary>
        /// List of Participant to show
        /// </summary>
        List<ParticipantCdr> Participants { get; set; }
        /// <summary>
        /// selected participant
        /// </summary>
        ParticipantCdr SelecedParticipant { get; set; }
        /// <summary>
        /// Search Text entered by user
        /// </summary>
        string SearchText { get; set; }
        /// <summary>
        /// Show conference participant log details view.
        /// </summary>
        /// <param name="blConferenceLog"></param>
        void ShowParticipantLogDetialView(BlConferenceLog blConferenceLog);
        /// <summary>
        /// Redraws the list after Participants or SearchText change.
        /// </summary>
        void ReloadView();
    }
}
