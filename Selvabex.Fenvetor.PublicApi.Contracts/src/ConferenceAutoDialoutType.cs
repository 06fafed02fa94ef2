/*
 * Four auto-dialout kinds, numbered implicitly from 0 in declaration order.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceAutoDialoutType
    {
        Time,
        ParticipantCount,
        ModeratorEntry,
        ScheduledTime
    }
}
