/*
 * Four call distribution strategies, numbered implicitly 0 to 3 in declaration order.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum AcdCallDistributionStrategy
    {
        RingAll,
        RoundRobin,
        Random,
        Sequential
    }
}
