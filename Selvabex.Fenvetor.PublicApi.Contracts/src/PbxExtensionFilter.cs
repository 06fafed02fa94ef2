/*
 * Extension filter values; None is 0 here, so each of the ten kinds from User to HuntLogout has a
 * filter value one higher than its PbxExtensionType value.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxExtensionFilter
    {
        None,
        User,
        Board,
        Hunt,
        Echo,
        BargeIn,
        PickUp,
        Conference,
        Ivr,
        HuntLogin,
        HuntLogout
    }
}
