/*
 * Extension sort keys numbered 0 to 2; Name and Extension sit in the same positions as in the
 * search field enum.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxAccountExtensionSortField
    {
        Name, 
        Extension,
        OnlineTs
    }
}
