/*
 * Classifies a PBX call by its source and destination kinds; the numbers are explicit, so
 * reordering members does not change any value.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxCallType
    {
        ExternalToUser = 0,
        UserToUser = 1,
        UserToExternal = 2,
        UserToBoard = 3,
        ExternalToBoard = 4,
        UserToHunt = 5,
        ExternalToHunt = 6,
        UserToEcho = 7,
        ExternalToEcho = 8,
        UserToPickUp = 9,
        /// <summary>
        /// The values 10 and 12 are unused: UserToPickUp is 9, UserToBargeIn is 11 and
        /// UserToConference is 13.
        /// </summary>
        UserToBargeIn = 11,
        UserToConference = 13,
        ExternalToConference = 14,
        UserToIvr = 15,
        ExternalToIvr = 16,
        UserToHuntLogin = 17,
        UserToHuntLogout = 18,
        /// <summary>
        /// ExternalToExternal (19) is placed between the login and logout pair and HuntToUser, so
        /// the numeric order does not follow a strict User and External pairing.
        /// </summary>
        ExternalToExternal = 19,
        HuntToUser = 20,
        UserToCallForward = 21,
        ExternalToCallForward = 22,
        CallForwardToUser = 23,
        UserToNone = 24,
        ExternalToNone = 25,
        CallForwardToExternal = 26,
        UserToDigitsGatherIvr = 27,
        ExternalToDigitsGatherIvr = 28,
        UserToUserStatusAway = 29,
        UserToVoicemail = 30,
        ExternalToVoicemail = 31,
        UserToConnector = 32,
        ExternalToConnector = 33,
        UserToMissedCall = 34,
        ExternalToMissedCall = 35,
        /// <summary>
        /// UserToUserStatusAvailable (36) is the highest value; a new member needs an unused
        /// number, not just the next position.
        /// </summary>
        UserToUserStatusAvailable = 36

    }
}
