/*
 * Five conference entry modes numbered 0 to 4 by position.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceEntryType
    {
        Pin,
        PinAndPariticipantId,
        /// <summary>
        /// Attended is 2 here but 1 in ConferenceNumberType, so convert between the two enums by
        /// name and not by number.
        /// </summary>
        Attended,
        PinLessEntry,
        Closed
    }
}
