/*
 * Sort keys for conference results; the first six names and values match ConferenceSearchField,
 * and CreationTs (6) and LastModifiedBy (7) are added.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceResultSortBy
    {
        Name, 
        ConfirmationCode,
        StartTs,
        MPIN,
        PPIN,
        OPIN,
        CreationTs,
        LastModifiedBy
    }
}
