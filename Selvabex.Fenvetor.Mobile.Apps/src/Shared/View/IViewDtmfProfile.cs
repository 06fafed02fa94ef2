/*
 * Screen showing separate DTMF bindings for participants and moderators, with a ForParticipantOnly
 * flag beside them.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewDtmfProfile
    {
        bool ForParticipantOnly { set; get; }

        List<ConferenceDtmfBinding> ParticipantDtmfProfile { get; set; }

        List<ConferenceDtmfBinding> ModeratorDtmfProfile { get; set; }

        void ShowError(string error);

        void ReloadData();
    }
}
