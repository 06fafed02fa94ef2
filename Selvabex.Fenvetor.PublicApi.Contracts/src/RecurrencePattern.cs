/*
 * Recurrence frequency: Daily is 0 and Weekly is 1.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum RecurrencePattern
    {
        Daily,
        Weekly
    }
}
