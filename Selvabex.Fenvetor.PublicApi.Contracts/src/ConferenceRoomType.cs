/*
 * Three room kinds numbered 0 to 2; ReservationLess is 0 and therefore the default.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceRoomType
    {
        ReservationLess, 
        Reserved,
        MediaBridge
    }
}
