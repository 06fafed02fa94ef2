/*
 * User roles with explicit values 0 to 9; SystemAdmin is 0, so an unset role holds it.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum UserRole
    {
        SystemAdmin = 0,
        SystemAdminReadOnly = 1,
        CustomerAdmin = 2,
        /// <summary>
        /// Each read-only variant directly follows its full role; for example, CustomerAdmin is 2
        /// and CustomerAdminRo is 3.
        /// </summary>
        CustomerAdminRo = 3,
        User = 4,
        Billing = 5,
        Support = 6,
        Sales = 7,
        Partner = 8,
        PartnerReadOnly = 9,
    }
}
