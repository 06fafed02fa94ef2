/*
 * Screen listing audio profiles; it opens the add screen or the edit screen, the latter given a
 * BlAddEditAudioProfile, and JoinConference takes a number and returns a string.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewAudioProfileDashboard
    {
        List<EnAudioProfile> AudioProfile { get; set; }
        void ShowAddAudioProfileView();
        void ShowEditAudioProfileView(BlAddEditAudioProfile blAddEditAudioProfile);
        string JoinConference(string number);
        void ShowError(string error);

    }
}
