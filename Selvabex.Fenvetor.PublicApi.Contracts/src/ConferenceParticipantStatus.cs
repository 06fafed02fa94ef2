/*
 * Live participant states; None is 0, so it is what an unset State property, such as
 * NotifConfParticipantState.State, holds.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceParticipantStatus
    {
        None,
        InConference,
        Alone,
        WaitingForModerator,
        ModeratorHold,
        WaitingForOperator,
        ConnectedToOperator
    }
}
