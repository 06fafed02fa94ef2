/*
 * Extension kinds numbered 0 to 13; None is 11, after CallForward, whereas PbxExtensionFilter puts
 * None at 0.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxExtensionType
    {
        User,
        Board,
        Hunt,
        Echo,
        BargeIn,
        PickUp,
        Conference,
        Ivr,
        HuntLogin,
        HuntLogout,
        CallForward,
        None,
        External,
        DigitsGatherIvr
    }
}
