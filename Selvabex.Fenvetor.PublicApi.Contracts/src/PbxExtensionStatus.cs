/*
 * Extension status values numbered 0 to 9; Offline is 0 and therefore the default for an unset
 * Status.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxExtensionStatus
    {
        Offline,
        Online,
        Busy,
        Away,
        TakingNote,
        Unregistered,
        NotInstalled,
        Unsupported,
        Corrupt,
        Available
    }
}
