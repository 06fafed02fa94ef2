/*
 * Call direction values start at 1, so a default(CallDirection) of 0 matches no named member.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum CallDirection
    {
        Inbound = 1,
        Outbound = 2

    }
}
