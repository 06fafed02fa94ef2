/*
 * Two participant roles; Moderator is 0, so it is the default value.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceParticipantType
    {
        Moderator,
        Participant
    }
}
