/*
 * The same four strategies as AcdCallDistributionStrategy with equal values 0 to 3, except that
 * the last one is named Sequentially.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxCallDistributionStrategy
    {
        RingAll,
        RoundRobin,
        Random,
        Sequentially
    }
}
