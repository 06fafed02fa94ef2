/*
 * Three registration scope values numbered 0 to 2; the last one combines the first two.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum CloudPbxRegistrationScope
    {
        HuntGroup,
        CloudPbx,
        HuntGroupAndCloudPbx
    }
}
