/*
 * Three disconnect actions, numbered 0 to 2 in declaration order.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum PbxCallAction
    {
        Disconnect,
        DisconnectWithMessage,
        DisconnectWithMessageAndRecord
    }
}
