/*
 * Client platform kinds: Other is 0 and Web is set to 2, which leaves 1 unnamed and makes the
 * later members 3 (AndroidMobile) through 8 (Linux).
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ClientType
    {
        Other,
        Web = 2,
        AndroidMobile,
        IosMobile,
        WindowsMobile,
        Windows,
        MAC,
        Linux
    }
}
