namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    using System;

    /// <summary>
    /// Type of invitation 
    /// </summary>
    public enum InviteType
    {
        /// <summary>
        /// To invite participant via sms
        /// </summary>
        Sms = 0,

        /// <summary>
        /// To invite participant via email
        /// </summary>
        Mail = 1
    }
}
