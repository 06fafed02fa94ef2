/*
 * Searchable conference fields numbered 0 to 5, in the same positions as the first six
 * ConferenceResultSortBy members.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceSearchField
    {
        Name, 
        ConfirmationCode,
        StartTs,
        MPIN,
        PPIN,
        OPIN
    }
}
