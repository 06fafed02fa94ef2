/*
 * Three number kinds numbered 0 to 2 whose values differ from the same-named ConferenceEntryType
 * members; for example, PinLessEntry is 2 here and 3 there.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceNumberType
    {
        Pin,
        Attended,
        PinLessEntry
    }
}
