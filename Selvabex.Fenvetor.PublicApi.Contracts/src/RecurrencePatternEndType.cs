/*
 * How a recurrence ends: after a count of Occurences (0) or by a date (1).
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum RecurrencePatternEndType
    {
        Occurences,
        EndByDate
    }
}
