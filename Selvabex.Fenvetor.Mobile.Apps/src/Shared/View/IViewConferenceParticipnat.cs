using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary> Accessor for conference Participnat view</summary>
    public interface IViewConferenceParticipnat
    {
        /// <summary>Conferce Participants</summary>
        List<ConferenceParticipant> Participnats { get; set; }
        /// <summary>Show message on UI</summary>
        /// <param name="message"></param>
        void ShowMessage(string message);
        /// <summary>show cinference participant's add view</summary>
        /// <param name="blScheduleEditConference"></param>
        void ShowAddParticipantView(BlScheduleEditConference blScheduleEditConference);
        /// <summary>reload conference participants data</summary>
        void RefreshData();
    }
}
