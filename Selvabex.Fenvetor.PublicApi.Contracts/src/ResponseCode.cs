/*
 * Result codes for API responses with fixed explicit numbers; Ok is 0, so a default ResponseCode
 * reads as success.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ResponseCode
    {
        Ok = 0,
        AuthenticationError = 1,
        AuthorizationError = 2,
        SystemInternalError = 3,

        /// <summary>
        /// Codes 1 to 3 are general failures; from 4 upward, the codes name specific argument,
        /// conference, PBX, file and server conditions.
        /// </summary>
        InvalidDataOrArgument = 4,
        ConferenceRunning = 5,
        ConfNotFound = 6,
        PbxExtensionNotExists = 7,
        PbxExtensionNotValid = 8,
        FileDataInvalidFormat = 9,
        FileNameNotSpecified = 10,
        ReservedConferencingNotAllowed = 11,
        ReservationLessConferencingNotAllowed = 12,
        ConferenceScheduledForLaterTime = 13,
        NoLogsAvaiable = 14,
        ConferenceInPastTime = 15,
        LoginPasswordExpired = 16,
        ConcurrentConferenceSchedulingNotAllowed = 17,
        ServerNotReady = 18,
        ParticipantNotFound = 19,
        ConferenceNotStarted = 20,
        DNDNumberNotSpecified = 21,
        RequestAlreadyInQueue = 22,
        InvalidAction = 23,
        ConfRecordingNotAllowed = 24,
        ConfRecordingAlreadyStarted = 25,
        /// <summary>
        /// NoResponse (26) is the highest code, and the values 0 to 26 run without gaps.
        /// </summary>
        NoResponse = 26

    }
}
