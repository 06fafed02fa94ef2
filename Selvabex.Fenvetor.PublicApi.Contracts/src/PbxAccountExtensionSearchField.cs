/*
 * Extension search fields: name (0), extension (1), or both combined (2).
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxAccountExtensionSearchField
    {
        Name, 
        Extension,
        NameAndExtension
    }
}
